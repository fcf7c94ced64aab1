using System;
using System.Collections;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.ComponentModel;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.ObviFen.Globalization;
using log4net;
using System.ComponentModel;
using ZalveLia.Acf.VsxBase.Utility;

namespace ZalveLia.ObviFen.Viewpoints.Properties
{
    /// <summary>
    ///     Defines the Network Viewpoint.
    /// </summary>
    public class Network : ITypeProxyProperties
    {
        /// <summary>
        ///     The network
        /// </summary>
        protected Isa5DPMNetwork _element;
        /// <summary>
        ///     Initializes the <see cref="ITypeProxy">type proxy</see>.
        /// </summary>
        /// <param name="component">The inspected collection.</param>
        /// <remarks>23-02-2011</remarks>
        public virtual void Init(object component)
        {
            // A null component leaves the previous element in place.
            if (component != null)
            {
                _element = component as Isa5DPMNetwork;
            }
        }

        /// <summary>
        ///     Returns the name value by which the collection is represented in the form title of the Properties window.
        /// </summary>
        /// <returns>Name of the component.</returns>
        /// <remarks>23-02-2011</remarks>
        public virtual string GetClassName()
        {
            return string.Format(ObviFen.Globalization.Viewpoints.ClassNameNetwork, _element.FullName);
        }

        #region General

        /// <summary>
        ///     Gets the name
        /// </summary>
        /// <returns>clock network name</returns>
        /// <remarks>15-03-2011</remarks>
        [ZalveLia.ObviFen.Globalization.SRIsa5.DisplayNameAttribute("Name")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.DescriptionAttribute("NameElement")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.CategoryAttribute("CategoryInfo")]
        public virtual string Name
        {
            get
            {
                return _element.Info.Name;
            }
        }

        #endregion
        #region Parameters

        /// <summary>
        ///     Do not override this method
        /// </summary>
        /// <returns>clock network parameters</returns>
        /// <remarks>27-08-2011</remarks>
        public virtual IList<TypeProxyProperty> GetProperties()
        {
            List<TypeProxyProperty> pList = new List<TypeProxyProperty>();
            foreach (Isa5NetworkNetParameter param in _element.NetworkParameters)
            {

                // create the type proxy to match to the data type of the parameter
                Type type = typeof(string); // default
                // other types
                switch (param.NetworkParameter.Format)
                {
                    // Both unsigned formats are shown as a signed 16-bit short, so UInt32 values
                    // above 32767 do not fit the grid type.
                    case Isa5Format.WordHexa:
                    case Isa5Format.LongHexa:
                        type = typeof(short);
                        break;
                    case Isa5Format.Word:
                    case Isa5Format.Long:
                        type = typeof(int);
                        break;
                    case Isa5Format.Boolean:
                        type = typeof(bool);
                        break;
                    case Isa5Format.Character:
                        type = typeof(char);
                        break;
                    case Isa5Format.Float:
                        type = typeof(float);
                        break;
                }

                TypeProxyProperty p = new TypeProxyProperty(param.NetworkParameter.Name, type);
                p.DisplayName = param.NetworkParameter.Name;
                // The description shows the format name on its own line above the parameter
                // comment.
                p.Description = param.NetworkParameter.Format.ToString() + Environment.NewLine + param.NetworkParameter.Comment;
                p.Category = ObviFen.Globalization.Viewpoints.CategoryParameters;
                pList.Add(p);
            }
            return pList;
        }
        /// <summary>
        ///     Get network parameter value
        /// </summary>
        /// <returns>network parameter value</returns>
        /// <remarks>27-08-2011</remarks>
        public virtual object GetValue(string index)
        {
            foreach (Isa5NetworkNetParameter param in _element.NetworkParameters)
            {
                // Returns the first parameter with this name; null when none matches.
                if (param.NetworkParameter.Name == index)
                {
                    return param.Value;
                }
            }
            return null;
        }
        /// <summary>
        ///     Set network parameter value
        /// </summary>
        /// <returns>none</returns>
        /// <remarks>27-08-2011</remarks>
        public virtual void SetValue(string index, object value)
        {
            foreach (Isa5NetworkNetParameter param in _element.NetworkParameters)
            {
                // No break, so every parameter with this name gets the new value.
                if (param.NetworkParameter.Name == index)
                {
                    param.Value = new AcfValue(value);
                }
            }
        }
        #endregion
    }
}
