/*
 * Maps an imported binding group, identified by group id, project path and resource number, to an
 * ImportedGroup XML element. Export writes those attributes, the network name when the group has
 * an exported group, the error variable's resource-relative name, and one Variable element for
 * each binding variable that is not for 61499. Import brings the model group in line with the XML
 * in three steps. It first rebuilds the error variable. It then updates or creates binding
 * variables from entries that resolve through the symbol table. Finally, Clean drops non-61499
 * binding variables whose relative name is not listed.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;
namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XImportedBindingGroup : XmlBase
    {
        XmlCollection<XImportedBindingVariable> _variables;

        public override string ElementName
        {
            get { return "ImportedGroup"; }
        }

        public XmlCollection<XImportedBindingVariable> Variables
        {
            // Created over Element on first access and cached.
            get { return _variables ?? (_variables = new XmlCollection<XImportedBindingVariable>(Element)); }
        }

        public virtual long GroupId
        {
            get { return ReadAttribute(() => GroupId); }
            set { WriteAttribute(() => GroupId, value); }
        }

        public string ProjectPath
        {
            get { return ReadAttribute(() => ProjectPath, string.Empty); }
            set { WriteAttribute(() => ProjectPath, value); }
        }

        public int ResourceNb
        {
            get { return ReadAttribute(() => ResourceNb); }
            set { WriteAttribute(() => ResourceNb, value); }
        }

        public string NetworkName
        {
            get { return ReadAttribute(() => NetworkName); }
            set { WriteAttribute(() => NetworkName, value); }
        }

        public string ErrorVariable
        {
            get { return ReadAttribute(() => ErrorVariable); }
            set { WriteAttribute(() => ErrorVariable, value); }
        }

        public void Export(Isa5Resource res, Isa5ImportedBindingGroup bindingGroup, ExportOptions options)
        {
            GroupId = bindingGroup.GroupId;
            ProjectPath = bindingGroup.ProjectRelPath;
            ResourceNb = bindingGroup.ResourceNumber;
            // Without an exported group no NetworkName is written. On import the network lookup
            // then finds nothing, and no error variable is rebuilt.
            if (bindingGroup.ExportedGroup != null)
            {
                NetworkName = bindingGroup.ExportedGroup.NetworkInfo.Name;
            }
            if (bindingGroup.ErrorVariable != null)
            {
                // Stored relative to the resource so Import can resolve it with symbolTable.Find.
                ErrorVariable = AcfUtility.GetRelativeName(bindingGroup.ErrorVariable.Variable, res);
            }
            
            foreach (Isa5ImportedBindingVariable bindingVariable in bindingGroup.BindingVariables.OfType<Isa5ImportedBindingVariable>())
            {
                // 61499 variables are not written. Clean also skips them, so an import round trip
                // leaves them in place.
                if(!bindingVariable.IsFor61499)
                {
                    var xBindingVariable = new XImportedBindingVariable();
                    xBindingVariable.Export(res, bindingVariable, options);
                    Variables.Add(xBindingVariable);
                }
            }
        }
        public virtual void Import(Isa5Resource res, IAcfSymbolicElementTable symbolTable, Isa5ImportedBindingGroup bindingGroup, ImportOptions options)
        {
            // An empty or missing attribute clears the group's error variable.
            if (string.IsNullOrEmpty(ErrorVariable))
            {
                bindingGroup.ErrorVariable = null;
            }
            else
            {

                // Errors are generated only if a network is available
                var lib = (Isa5Library)res.GetService(typeof(Isa5Library));
                // Found by name in the library's network list. A match that is not an
                // Isa5NetworkInfo counts as absent.
                var network = lib.NetworksInfos.FirstOrDefault(n => n.Name == NetworkName) as Isa5NetworkInfo;

                // Cleared first, so the group ends with no error variable if the name does not
                // resolve to a proxy over an Isa5Symbol or no network matched.
                bindingGroup.ErrorVariable = null;

                var errorVariable = symbolTable.Find<IAcfVariable>(ErrorVariable) as Isa5VariableProxy;
                if (errorVariable != null && errorVariable.GetVariable() is Isa5Symbol && network != null)
                {
                    var symbol = (Isa5Symbol)errorVariable.GetVariable();

                    // Creates a binding error for the symbol, network and group, and registers it
                    // in the resource's BindingVariableErrors before ResetErrorVariable is called
                    // on the group.
                    var bindingVariableError = res.CreateBindingVariableError(symbol, network, bindingGroup);
                    res.BindingVariableErrors.Add(bindingVariableError);

                    bindingGroup.ResetErrorVariable();
                }
            }

            // Update variables
            foreach (XImportedBindingVariable xVariable in Variables)
            {
                // Entries whose name does not resolve to an Isa5VariableProxy are skipped. Because
                // Clean compares against the XML names, an existing binding with that relative
                // name is still kept.
                var proxy = symbolTable.Find<IAcfVariable>(xVariable.Name) as Isa5VariableProxy;
                if (proxy != null)
                {
                    // Check if a binding variable was already existing
                    var variable = bindingGroup.BindingVariables.FirstOrDefault(v => v.Variable != null && v.Variable.FullName == proxy.FullName) as Isa5ImportedBindingVariable;
                    if (variable != null)
                    {
                        variable.SourceSymbol = xVariable.SourceSymbol;
                        // The default value is written through the binding's row as the raw string
                        // from the XML.
                        variable.GetRow().DefaultValue = xVariable.DefaultValue;
                        variable.IsLastValue = xVariable.LastValue;
                    }
                    else
                    {
                        // Only a resolved proxy that wraps an Isa5Symbol gets a new binding variable.
                        var symbol = proxy.GetVariable() as Isa5Symbol;
                        if (symbol != null)
                        {
                            variable = bindingGroup.CreateImportedBindingVariable(symbol, xVariable.SourceSymbol, xVariable.DefaultValue, xVariable.LastValue);
                            bindingGroup.BindingVariables.Add(variable);
                        }
                    }
                }
            }

            // Remove old values
            Clean(res, bindingGroup, options);
        }

        /// <summary>
        /// Removes every non-61499 binding variable that is missing from the XML list, or whose
        /// variable is null. Such a variable gets an empty name and is always deleted. Names are
        /// compared in the resource-relative form that Export writes. Deletions are collected first
        /// so BindingVariables is not changed while it is being enumerated.
        /// </summary>
        public void Clean(Isa5Resource res, Isa5ImportedBindingGroup bindingGroup, ImportOptions options)
        {
            var variablesToDelete = new List<IIsa5ImportedBindingVariable>();

            // Find old variables to delete
            foreach (var bindingVariable in bindingGroup.BindingVariables.OfType<IIsa5ImportedBindingVariable>())
            {
                if (!bindingVariable.IsFor61499)
                {
                    // Find the symbol in the imported list
                    var variableName = bindingVariable.Variable != null
                                           ? AcfUtility.GetRelativeName(bindingVariable.Variable, res)
                                           : string.Empty;
                    if (string.IsNullOrEmpty(variableName) ||
                        !Variables.Any(xv => xv.Name == variableName))
                    {
                        variablesToDelete.Add(bindingVariable);
                    }
                }
            }

            //Delete variables
            foreach (IIsa5ImportedBindingVariable variable in variablesToDelete)
            {
                bindingGroup.BindingVariables.Remove(variable);
            }
        }
    }
}
