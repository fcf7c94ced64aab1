using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    /// <summary>
    /// Represents a <see cref="IIsa5OemParameterValue"/> in the <see cref="XConfigurationReader"/>
    /// </summary>
    public class XOemParameter : XmlBase
    {
        /// <summary>
        /// the name of the element in the XML document
        /// </summary>
        public override string ElementName
        {
            get { return "Parameter"; }
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            // Reads an empty string when the attribute is absent, so a nameless entry matches only
            // a parameter with an empty name.
            get { return this.ReadAttribute(() => this.Name, String.Empty); }
            set { this.WriteAttribute(() => this.Name, value); }
        }

        /// <summary>
        /// Value
        /// </summary>
        public string Value
        {
            // A missing attribute reads as empty, so importing it clears the device value instead
            // of leaving it.
            get { return this.ReadAttribute(() => this.Value, String.Empty); }
            set { this.WriteAttribute(() => this.Value, value); }
        }

        /// <summary>
        /// Export the specified <paramref name="parameter"/>
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="options">Export options</param>
        public void Export(IIsa5OemParameterValue parameter, ExportOptions options)
        {
            this.Name = parameter.OemParameter.Name;
            this.Value = parameter.Value;
        }

        /// <summary>
        /// Import to a <paramref name="parameterValue"/>
        /// </summary>
        /// <param name="parameterValue"></param>
        /// <param name="options">Import options</param>
        public void Import(IIsa5OemParameterValue parameterValue, ImportOptions options)
        {
            parameterValue.Value = Value;
        }
    }

    /// <summary>
    /// Represents the collection of <see cref="IIsa5OemParameterValue"/> in the <see cref="XConfigurationReader"/>
    /// </summary>    
    public class XOemParameters : XmlBase
    {
        XmlCollection<XOemParameter> _collection;

        /// <summary>
        /// Element name
        /// </summary>
        public override string ElementName
        {
            get { return "Parameters"; }
        }

        /// <summary>
        /// Parameter collection
        /// </summary>
        public virtual IEnumerable<XOemParameter> Collection
        {
            // Created lazily and bound to this element; Export casts back to XmlCollection to add,
            // so an override must still return that type.
            get
            {
                if (_collection == null)
                {
                    _collection = new XmlCollection<XOemParameter>(this.Element);
                }
                return _collection;
            }
        }

        /// <summary>
        /// Export to xml document
        /// </summary>
        /// <param name="deviceInstance"></param>
        /// <param name="options">Export options</param>
        public void Export(IIsa5IODeviceInstance deviceInstance, ExportOptions options)
        {
            foreach (var paramater in deviceInstance.OemParameterValues)
            {
                var parameter = new XOemParameter();
                parameter.Export(paramater, options);
                ((XmlCollection<XOemParameter>)this.Collection).Add(parameter);
            }
        }

        /// <summary>
        /// Import to a <paramref name="deviceInstance"/>
        /// </summary>
        /// <param name="deviceInstance"></param>
        /// <param name="options">Import options</param>
        public void Import(IIsa5IODeviceInstance deviceInstance, ImportOptions options)
        {
            // Only parameters the device already has are updated; extra XML entries are ignored
            // and unmatched device values keep their value.
            foreach (var parameterValue in deviceInstance.OemParameterValues)
            {
                // First match by name wins if the XML repeats a name.
                var p_parameter = this.Collection.FirstOrDefault(p => p.Name == parameterValue.OemParameter.Name);
                if (p_parameter != null)
                {
                    p_parameter.Import(parameterValue, options);
                }
            }
        }
    }
}
