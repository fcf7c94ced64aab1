/*
 * Presents an exported binding variable in a property grid: read-only facts about its symbol, plus
 * one dynamic string property per selected network parameter of the parent binding group's
 * network. GetProperties lists those parameters by name. GetValue looks a name up and returns the
 * variable's stored value or the parameter default. SetValue writes into an existing stored entry
 * or otherwise creates entries for the network's parameters. All three go through the parent
 * Isa5ExportedBindingGroup and its NetworkInfo, and return empty or do nothing when the variable
 * has no such parent.
 */
namespace ZalveLia.ObviFen.Viewpoints.Properties
{
    using ZalveLia.Acf.Control;
    using ZalveLia.ObviFen.ComponentModel;
    using ZalveLia.ObviFen.Control;
    using ZalveLia.ObviFen.DeviceManagement;
    using ZalveLia.ObviFen.Globalization;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using CategoryAttribute = ZalveLia.ObviFen.Globalization.SRIsa5.CategoryAttribute;
    using DescriptionAttribute = ZalveLia.ObviFen.Globalization.SRIsa5.DescriptionAttribute;
    using DisplayNameAttribute = ZalveLia.ObviFen.Globalization.SRIsa5.DisplayNameAttribute;

    public class ExportedBindingVariable : ITypeProxyProperties, ITypeProxy
    {
        protected Isa5ExportedBindingVariable _variable;

        public virtual void Init(object component)
        {
            // A component of another type leaves _variable null.
            this._variable = component as Isa5ExportedBindingVariable;
        }

        public virtual string GetClassName()
        {
            // The caption uses the name of the underlying variable, not of the binding entry.
            return string.Format(Viewpoints.ClassNameExportedBindingVariable, this._variable.Variable.Name);
        }

        [DisplayName("Comment"), Category("CategoryInfo"), Description("CommentElement"), ReadOnly(true)]
        public virtual string Comment
        {
            get
            {
                // The read-only properties here treat the wrapped variable as an Isa5Symbol and
                // read its comment, alias, kind and standard data type.
                Isa5Symbol symbol = this._variable.Variable as Isa5Symbol;
                return symbol.Comment;
            }
        }

        [Description("NetworkDescription"), DisplayName("Network"), ReadOnly(true), Category("CategoryInfo")]
        public virtual string Network
        {
            get
            {
                Isa5ExportedBindingGroup parent = this._variable.Parent as Isa5ExportedBindingGroup;
                if (parent != null)
                {
                    // A variable outside a binding group shows an empty network name.
                    return parent.NetworkName;
                }
                return string.Empty;
            }
        }

        [DisplayName("VariableAlias"), Category("CategoryInfo"), ReadOnly(true), Description("VariableAliasDescription")]
        public virtual string Alias
        {
            get
            {
                Isa5Symbol symbol = this._variable.Variable as Isa5Symbol;
                return symbol.Alias;
            }
        }

        [Category("CategoryInfo"), ReadOnly(true), DisplayName("VariableDirection"), Description("VariableDirectionDescription")]
        public virtual AcfVariableKind Direction
        {
            get
            {
                Isa5Symbol symbol = this._variable.Variable as Isa5Symbol;
                return symbol.Kind;
            }
        }

        [Category("CategoryInfo"), ReadOnly(true), Description("VariableDataTypeDescription"), DisplayName("VariableDataType")]
        public virtual AcfStandardDataType Type
        {
            get
            {
                Isa5Symbol symbol = this._variable.Variable as Isa5Symbol;
                return symbol.DataType.StandardDataType;
            }
        }

        /// <summary>
        /// Lists only parameters with RefNet 2 that are DistributedNet. Each property name is
        /// para.Name, which comes back as the index in GetValue and SetValue. A variable outside a
        /// binding group gives an empty list.
        /// </summary>
        public virtual IList<TypeProxyProperty> GetProperties()
        {
            IList<TypeProxyProperty> list = new List<TypeProxyProperty>();
            Isa5ExportedBindingGroup parent = this._variable.Parent as Isa5ExportedBindingGroup;
            if (parent == null)
            {
                return list;
            }
            IIsa5NetworkInfo networkInfo = parent.NetworkInfo;
            foreach (IIsa5VarNetPara para in networkInfo.VarNetParaCollection)
            {
                // RefNet 2 together with DistributedNet selects the parameters shown; GetValue and
                // SetValue apply the same test when looking a name up, so the names they accept
                // match this list.
                if ((parent.NetworkInfo != null) && ((para.RefNet == 2) && para.DistributedNet))
                {
                    TypeProxyProperty property = new TypeProxyProperty(para.Name, typeof(string)) {
                        DisplayName = para.Name,
                        Description = para.Comment,
                        Category = Viewpoints.VarNetParaDescription
                    };
                    list.Add(property);
                }
            }
            return list;
        }

        public virtual object GetValue(string index)
        {
            IIsa5VarNetPara para = null;
            string value = null;
            Isa5ExportedBindingGroup parent = this._variable.Parent as Isa5ExportedBindingGroup;
            if (parent == null)
            {
                return value;
            }
            IIsa5NetworkInfo networkInfo = parent.NetworkInfo;
            foreach (IIsa5VarNetPara candidate in networkInfo.VarNetParaCollection)
            {
                // The first matching parameter supplies its Default as the fallback value; an
                // index that matches no parameter returns null.
                if ((parent.NetworkInfo != null) && ((candidate.RefNet == 2) && (candidate.DistributedNet && (index == candidate.Name))))
                {
                    value = candidate.Default;
                    para = candidate;
                    break;
                }
            }
            // A stored entry overrides the default only when it belongs to this variable and to
            // the found parameter. The loop does not stop, so the last such entry wins. For
            // example, default 10 and a stored 25 give 25.
            foreach (IIsa5InstanceExportedVarNetPara entry in this._variable.InstanceExportedVarNetParaCollection)
            {
                if (((entry.RefExportedBindingVar == this._variable.RefExportedBindingVar) && (para != null)) && (entry.RefVarNetPara == para.RefVarNetPara))
                {
                    value = entry.Value;
                }
            }
            return value;
        }

        public virtual void SetValue(string index, object value)
        {
            // Only string values are stored; anything else, including null, leaves the variable
            // unchanged.
            string text = value as string;
            if (text != null)
            {
                IIsa5NetworkInfo networkInfo;
                Isa5ExportedBindingGroup parent = this._variable.Parent as Isa5ExportedBindingGroup;
                if (parent != null)
                {
                    networkInfo = parent.NetworkInfo;
                    Isa5VarNetPara para = null;
                    foreach (IIsa5VarNetPara candidate in networkInfo.VarNetParaCollection)
                    {
                        if ((parent.NetworkInfo != null) && ((candidate.RefNet == 2) && (candidate.DistributedNet && (index == candidate.Name))))
                        {
                            para = candidate as Isa5VarNetPara;
                            break;
                        }
                    }
                    // An existing entry is matched on RefVarNetPara alone and updated in place,
                    // which ends the call.
                    foreach (IIsa5InstanceExportedVarNetPara entry in this._variable.InstanceExportedVarNetParaCollection)
                    {
                        if ((para != null) && (entry.RefVarNetPara == para.RefVarNetPara))
                        {
                            entry.Value = text;
                            return;
                        }
                    }
                    // With no entry to update, one entry is created for every parameter of the
                    // network, not only the listed ones. The named parameter gets the new text and
                    // the rest get their defaults. For example, parameters P1 (default 10) and P2
                    // (default 0) with SetValue("P2", "5") add P1 = 10 and P2 = 5.
                    foreach (IIsa5VarNetPara networkPara in networkInfo.VarNetParaCollection)
                    {
                        string paraValue = text;
                        if (index != networkPara.Name)
                        {
                            paraValue = networkPara.Default;
                        }
                        IIsa5InstanceExportedVarNetPara newEntry = this._variable.CreateInstanceExportedVarNetPara(networkPara, paraValue);
                        this._variable.InstanceExportedVarNetParaCollection.BindingList.Add(newEntry);
                    }
                }
            }
        }
    }
}
