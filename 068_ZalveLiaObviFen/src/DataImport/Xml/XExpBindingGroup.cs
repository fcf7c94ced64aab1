/*
 * Maps one exported binding group, meaning its id, comment, network name and list of bound
 * variables, to an "ExportedGroup" element. XExportedBindingVariable stores each variable as a
 * name relative to the resource. Export copies the group's attributes and writes one variable
 * element per binding that is not marked for 61499. Import never sets GroupId, because the caller
 * has already matched or created the group by that id. Import sets the comment, resolves the
 * network by name, and adds bindings for listed names found in the symbol table. It finishes with
 * Clean, which drops the group's non-61499 bindings whose names the XML does not list. Bindings
 * marked for 61499 are never written, added or removed here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Control.Iec61499;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XExportedBindingGroup : XmlBase
    {
        #region Attributes

        public override string ElementName
        {
            get { return "ExportedGroup"; }
        }

        public XmlCollection<XExportedBindingVariable> Variables
        {
            get
            {
                if (_variables == null) { _variables = new XmlCollection<XExportedBindingVariable>(Element); }
                return _variables;
            }
        }

        /// <summary>
        /// The id is what callers use to match XML groups to resource groups.
        /// </summary>
        public virtual long GroupId
        {
            get { return ReadAttribute(() => GroupId); }
            set { WriteAttribute(() => GroupId, value); }
        }

        public String Comment
        {
            get { return ReadAttribute(() => Comment); }
            set { WriteAttribute(() => Comment, value); }
        }

        public String NetworkName
        {
            get { return ReadAttribute(() => NetworkName); }
            set { WriteAttribute(() => NetworkName, value); }
        }
        #endregion

        #region Private field(s)

        private XmlCollection<XExportedBindingVariable> _variables;

        #endregion

        #region Methods

        public void Export(Isa5Resource res, IIsa5ExportedBindingGroup bindingGroup, ExportOptions options)
        {
            GroupId = bindingGroup.GroupId;
            Comment = bindingGroup.Comment;
            NetworkName = bindingGroup.NetworkName;

            // Only exported binding variables are considered. Those flagged for 61499 are skipped,
            // and Clean skips them as well.
            foreach (var bindVariable in bindingGroup.BindingVariables.OfType<IIsa5ExportedBindingVariable>())
            {
                if (!bindVariable.IsFor61499)
                {
                    var xBindVar = new XExportedBindingVariable();
                    xBindVar.Export(res, bindVariable, options);
                    Variables.Add(xBindVar);
                }
            }
        }

        public virtual void Import(Isa5Resource res, IAcfSymbolicElementTable symbolTable, Isa5ExportedBindingGroup bindingGroup, ImportOptions options)
        {
            bindingGroup.Comment = Comment;

            // The library is reached through the group's service lookup and is expected to
            // implement IIsa5Library, since the cast would fail otherwise.
            var lib = (IIsa5Library)bindingGroup.GetService(typeof(IAcfLibrary));
            var net = lib.NetworksInfos.FirstOrDefault(n => n.Name == NetworkName) as IIsa5NetworkInfo;
            // The network is replaced only when one with the stored name exists; otherwise the
            // group keeps its current network.
            if (net != null) { bindingGroup.NetworkInfo = net; }

            foreach (var xVariableBinding in Variables)
            {
                // The XML holds the resource-relative name. Symbols that are missing or are not
                // Isa5VariableProxy give null and are skipped.
                var symbol = (symbolTable.Find<IAcfVariable>(xVariableBinding.Name) as Isa5VariableProxy);
                if (symbol != null)
                {
                    // An existing binding is found by full name, so a variable already in the
                    // group is not bound twice.
                    var varBinding = bindingGroup.BindingVariables.FirstOrDefault(v => v.Variable != null && v.Variable.FullName == symbol.FullName);

                    // A new binding is created only when the proxy wraps an Isa5Symbol; other
                    // variables are left unbound.
                    if (varBinding == null && symbol.GetVariable() is Isa5Symbol)
                    {
                        varBinding = bindingGroup.CreateExportedBindingVariable((Isa5Symbol)symbol.GetVariable());
                        bindingGroup.BindingVariables.Add(varBinding);
                    }
                }
            }
            // Running Clean after the additions removes bindings that the XML no longer lists.
            Clean(res, bindingGroup, options);
        }

        public void Clean(Isa5Resource res, Isa5ExportedBindingGroup bindingGroup, ImportOptions options)
        {
            // Bindings are collected first and removed afterwards, so the collection is not
            // changed while it is being enumerated.
            var bindingsToRemove = new List<IIsa5ExportedBindingVariable>();
            foreach (var binding in bindingGroup.BindingVariables.OfType<IIsa5ExportedBindingVariable>())
            {
                if (!binding.IsFor61499)
                {
                    // A binding without a variable gets an empty name and is therefore always
                    // removed. E.g. a binding to "Motor1" is removed when no Variable element has
                    // Name "Motor1".
                    string name = (binding.Variable != null) ? AcfUtility.GetRelativeName(binding.Variable, res) : String.Empty;
                    if (String.IsNullOrEmpty(name) || !Variables.Any(xv => xv.Name == name)) { bindingsToRemove.Add(binding); }
                }
            }
            foreach (var bindingToRemove in bindingsToRemove)
            {
                bindingGroup.BindingVariables.Remove(bindingToRemove);
            }
        }
        #endregion
    }

    public class XExportedBindingVariable : XmlBase
    {
        #region Attributes

        public override string ElementName
        {
            get { return "Variable"; }
        }

        public string Name
        {
            get { return ReadAttribute(() => Name); }
            set { WriteAttribute(() => Name, value); }
        }
        #endregion

        #region Methods

        public void Export(Isa5Resource res, IIsa5VariableView bindingVariable, ExportOptions options)
        {
            // When the binding has no variable, Name is left unwritten.
            if (bindingVariable.Variable != null) { Name = AcfUtility.GetRelativeName(bindingVariable.Variable, res); }
        }
        #endregion
    }
}
