using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Acf.DebugEngine;
using System.ComponentModel;
using ZalveLia.Acf.Aam.Util;

namespace ZalveLia.ObviFen.Viewpoints.Properties
{
    /// <summary>
    ///     Defines the ImportedBindingVariable Viewpoint.
    /// </summary>
    public class ImportedBindingVariable : ITypeProxyProperties
    {
        protected Isa5ImportedBindingVariable _variable;
        protected Isa5ExportedBindingVariable _exportedVariable;

        /// <summary>
        ///     Initializes the <see cref="ITypeProxy">type proxy</see>.
        /// </summary>
        /// <param name="component">The inspected collection.</param>
        /// <remarks>23-02-2011</remarks>
        public virtual void Init(object component)
        {
            _variable = component as Isa5ImportedBindingVariable;
        }

        /// <summary>
        ///     Returns the name value by which the collection is represented in the form title of the Properties window.
        /// </summary>
        /// <returns>Name of the component.</returns>
        /// <remarks>23-02-2011</remarks>
        public virtual string GetClassName()
        {
            return string.Format(ObviFen.Globalization.Viewpoints.ClassNameImportedBindingVariable, _variable.Variable.Name);
        }

        #region Informations



        /// <summary>
        /// Type of the data.
        /// </summary>
        /// <value>The type of the data.</value>
        /// <remarks>14-03-2011</remarks>
        [ZalveLia.ObviFen.Globalization.SRIsa5.DisplayNameAttribute("VariableDataType")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.DescriptionAttribute("VariableDataTypeDescription")]
        [ReadOnly(true)]
        [ZalveLia.ObviFen.Globalization.SRIsa5.CategoryAttribute("CategoryInfo")]
        public virtual AcfStandardDataType Type
        {
            get
            {
                var isavar = _variable.Variable as Isa5Symbol;
                return isavar.DataType.StandardDataType;
            }
        }

        /// <summary>
        ///     Gets the variable kind.
        /// </summary>
        /// <value>The variable kind.</value>
        /// <remarks>14-03-2011</remarks>
        [ZalveLia.ObviFen.Globalization.SRIsa5.DisplayNameAttribute("VariableDirection")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.DescriptionAttribute("VariableDirectionDescription")]
        [ReadOnly(true)]
        [ZalveLia.ObviFen.Globalization.SRIsa5.CategoryAttribute("CategoryInfo")]
        public virtual AcfVariableKind Direction
        {
            get
            {
                var v = _variable.Variable as Isa5Symbol;
                return v.Kind;
            }
        }

        /// <summary>
        ///     Gets the comment.
        /// </summary>
        /// <value>The comment.</value>
        /// <remarks>14-03-2011</remarks>
        [ZalveLia.ObviFen.Globalization.SRIsa5.DisplayNameAttribute("Comment")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.DescriptionAttribute("CommentElement")]
        [ReadOnly(true)]
        [ZalveLia.ObviFen.Globalization.SRIsa5.CategoryAttribute("CategoryInfo")]
        public virtual string Comment
        {
            get {
                var v = _variable.Variable as Isa5Symbol;
                return v.Comment;
            }            
        }

        /// <summary>
        ///     Gets the  variable alias.
        /// </summary>
        /// <value>The alias.?</value>
        /// <remarks>03-06-2011</remarks>
        [ZalveLia.ObviFen.Globalization.SRIsa5.DisplayNameAttribute("VariableAlias")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.DescriptionAttribute("VariableAliasDescription")]
        [ReadOnly(true)]
        [ZalveLia.ObviFen.Globalization.SRIsa5.CategoryAttribute("CategoryInfo")]
        public virtual string Alias
        {
            get {
                var v = _variable.Variable as Isa5Symbol;
                return v.Alias;
            }  
        }

        #endregion

        #region Consuption Behavior
        /// <summary>
        ///     Default consuption behavior if no instance (consumer variable or producer group variable or producer variable) is bound 
        /// </summary>
        /// <value>one of the fllowing default behaviors</value>
        /// <remarks>26-08-2011</remarks>
        [ZalveLia.ObviFen.Globalization.SRIsa5.DisplayNameAttribute("UseLastValue")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.DescriptionAttribute("UseLastValueDescription")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.CategoryAttribute("CategoryConsumptionBehavior")]
        public virtual bool UseLastValue
        {
            get {
                return _variable.IsLastValue;
            }
            set {
                // The modifiable check runs before the debug check, so the element may be made
                // modifiable even when the debug mode then blocks the change.
                if (!EditUtils.MakeModifiable(_variable)) return;
                if(DebuggerListener.Instance.DebugMode == AcfDBGMODE.DBGMODE_Design)
                    _variable.IsLastValue = value;
            }
        }

        /// <summary>
        ///     the value of the variable if no instance (consumer variable or producer group variable or producer variable) is bound 
        /// </summary>
        /// <value>a value</value>
        /// <remarks>26-08-2011</remarks>
        [ZalveLia.ObviFen.Globalization.SRIsa5.DisplayNameAttribute("DefaultValue")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.DescriptionAttribute("DefaultValueDescription")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.CategoryAttribute("CategoryConsumptionBehavior")]
        public virtual string DefaultValue
        {
            get
            {
                // A missing default shows as an empty string rather than null.
                if (_variable.DefaultValue == null) return string.Empty;
                return _variable.DefaultValue.ToString();
            }
            set
            {
                if (!EditUtils.MakeModifiable(_variable)) return;
                // Unlike UseLastValue, this setter does not check debug mode.
                _variable.DefaultValue = new AcfValue(value);
            }
        }
        #endregion
        #region Network

        /// <summary>
        ///     Do not override this method
        /// </summary>
        /// <returns>Network parameters</returns>
        /// <remarks>27-08-2011</remarks>
        /// <remarks>24-04-2012 return list of all Name parameter network</remarks>
        public virtual IList<TypeProxyProperty> GetProperties()
        {
            // The exported variable is looked up once and cached; later calls reuse it even if the
            // binding changes.
            if (_exportedVariable == null)
            {
                _exportedVariable = _variable.GetExportedBindingVariable();
            }
            List<TypeProxyProperty> pList = new List<TypeProxyProperty>();

            if (_exportedVariable != null)
            {
                var group = _exportedVariable.Parent as Isa5ExportedBindingGroup;
                if (group == null || group.NetworkInfo == null) { return pList; }
                var exportedNetwork = group.NetworkInfo;

                foreach (var param in exportedNetwork.VarNetParaCollection)
                {
                    // Only parameters with RefNet 2 that are marked distributed become grid rows.
                    // GetValue applies the same filter, so every row shown has a value to read.
                    if ((group.NetworkInfo != null) &&
                        param.RefNet == 2 &&
                        param.DistributedNet == true)
                    {
                        // add property proxy

                        TypeProxyProperty p = new TypeProxyProperty(param.Name, typeof(string));
                        p.DisplayName = param.Name;
                        p.Description = param.Comment;
                        p.Category = ZalveLia.ObviFen.Globalization.Viewpoints.VarNetParaDescription;
                        pList.Add(p);
                    }
                }
            }
            return pList;
        }

        /// <summary>
        ///     Get Network parameter value
        /// </summary>
        /// <returns>value of Network parameter</returns>
        /// <remarks>27-08-2011</remarks>
        /// <remarks>24-04-2012 Parameter value from exported instance by Name</remarks>
        public virtual object GetValue(string index)
        {
            if (_exportedVariable == null)
            {
                _exportedVariable = _variable.GetExportedBindingVariable();
            }
            IIsa5VarNetPara selectparam = null;
            // "???" is shown when the group or matching parameter is missing or no instance value
            // exists.
            object val = "???";
            var group = _exportedVariable.Parent as Isa5ExportedBindingGroup;
            if (group == null){ return val; }
            var exportedNetwork = group.NetworkInfo;
            foreach (var param in exportedNetwork.VarNetParaCollection)
            {
                if ((group.NetworkInfo != null) &&
                    param.RefNet == 2 &&
                    param.DistributedNet == true &&
                    index == param.Name)
                {
                    selectparam = param;
                    break;
                }
            }
            // Scans every instance, so when several match the last one's value is used.
            foreach (Isa5InstanceExportedVarNetPara instance in _exportedVariable.InstanceExportedVarNetParaCollection)
            {
                if (selectparam != null && instance.RefVarNetPara == selectparam.RefVarNetPara)
                {
                    val = instance.Value;
                }
            }
            return val;
        }

        /// <summary>
        ///     Set Network parameter value
        /// </summary>
        /// <returns>none</returns>
        /// <remarks>27-08-2011</remarks>
        /// <remarks>resv=24-04-2012 set only the case point true </remarks>
        public virtual void SetValue(string index, object value)
        {
            // do not allow change to Exported Group Bind
        }
        
        #endregion
    }
}
