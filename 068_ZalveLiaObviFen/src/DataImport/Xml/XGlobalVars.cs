using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using System.Collections.Generic;
using System.Linq;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    /// <summary>
    /// Providers an XML representation for the 
    /// <see cref="Isa5VariableScope" />.
    /// </summary>
    public class XGlobalVars : XmlBase
    {
        /// <summary>
        /// Variable for clean after import.
        /// </summary>
        private IDictionary<string, Isa5VariableProxy> _variablesToClean;

        /// <summary>
        /// Variable collection.
        /// </summary>
        private XmlCollection<XVariable> _collection;

        /// <summary>
        /// Gets an IEnumeration providers the variables.
        /// </summary>
        public virtual IEnumerable<XVariable> Collection 
        {
            get 
            { 
                // The collection is created on first access and bound to the current Element.
                return _collection ?? (_collection = 
                    new XmlCollection<XVariable>(Element)); 
            } 
        }

        public override string ElementName
        {
            get { return "GlobalVars"; }
        }

        #region Functions ----------------------------------------------------------
        
        /// <summary>
        /// Exports the contents of the collection to the 
        /// specified <paramref name="res" />.
        /// </summary>
        /// <param name="res">Resource.</param>
        /// <param name="options">
        /// XML representation options.
        /// </param>
        public void Export(Isa5Resource res, ExportOptions options)
        {
            // importANDexport
            foreach (var item in GetOrderedImportExportResourceVariables(res))
            {
                // Variables are exported in the order returned by the helper, which keeps the
                // resource order.
                var xvariable = new XVariable();
                xvariable.Export(item, options);
                ((XmlCollection<XVariable>)Collection).Add(xvariable);
            }
        }

        /// <summary>
        /// Imports the variables of the file into the <paramref name="resource" />: each one updates the
        /// exchanged resource variable of the same name, or a new variable of its kind; the exchanged
        /// variables that the file does not hold are kept for <see cref="CleanAfterImport" />.
        /// </summary>
        public void Import(Isa5Resource resource, ImportOptions options)
        {
            _variablesToClean = GetResourceVariableMap(resource);
            var library = resource.Root as Isa5Library;
            Func<IAcfSymbolicElementTable> createTable = resource.CreateSymbolicElementTable;
            IAcfSymbolicElementTable symbols = createTable();
            foreach (var xVariable in Collection)
            {
                Isa5VariableProxy proxy;
                if (_variablesToClean.TryGetValue(xVariable.Name, out proxy))
                {
                    _variablesToClean.Remove(xVariable.Name);
                }
                else
                {
                    proxy = resource.Variables.OfType<Isa5VariableProxy>().FirstOrDefault(v => v.Name == xVariable.Name);
                    if (proxy == null)
                    {
                        proxy = (Isa5VariableProxy)resource.CreateVariable();
                        proxy.Name = xVariable.Name;
                        proxy.Kind = xVariable.Kind;
                        resource.Variables.Add(proxy);
                    }
                }
                xVariable.Import(ref symbols, createTable, library, resource, proxy, options);
            }
        }

        /// <summary>
        /// Performs a clean operation on the target 
        /// <paramref name="resource" /> to remove
        /// variables that does not exist in the source.
        /// </summary>
        /// <param name="resource">Resource to clean.</param>
        /// <param name="options">
        /// Specifies the import options.
        /// </param>
        public void CleanAfterImport(
            Isa5Resource resource,
            ImportOptions options)
        {
            // remove varaibles deleted from the source.
            foreach (var item in _variablesToClean.Values)
            {
                // Import fills _variablesToClean; it must run first.
                resource.Variables.Remove(item);
            }
        }

        #endregion

        #region Helpers ------------------------------------------------------------
        
        /// <summary>
        /// Gets the associated resource variable map.
        /// </summary>
        /// <param name="resource">
        /// Resource.
        /// </param>
        /// <returns>
        /// The map with key name and proxy.
        /// </returns>
        private static IDictionary<string, Isa5VariableProxy>
            GetResourceVariableMap(IIsa5Resource resource)
        {
            var proxies = GetImportExportResourceVariables(resource);
            // ToDictionary throws on duplicate names, so variable names must be unique among the
            // selected proxies.
            return proxies.ToDictionary(p => p.Name);
        }

        /// <summary>
        /// Gets the ordered variable proxies providers 
        /// importable exportable.
        /// </summary>
        /// <param name="resource">Resource.</param>
        /// <returns>
        /// The ordered enumeration of the variable 
        /// proxies.
        /// </returns>
        private static IEnumerable<Isa5VariableProxy>
            GetOrderedImportExportResourceVariables(IIsa5Resource resource)
        {
            var proxies = GetImportExportResourceVariables(resource);
            // The list materializes the lazy iterator, so the resource is enumerated once, before
            // any export changes it.
            var list = proxies.ToList();
            return list;
        }

        /// <summary>
        /// Gets the variable proxies providers 
        /// importable exportable.
        /// </summary>
        /// <param name="resource">Resource.</param>
        /// <returns>
        /// The enumeration of the variable proxies.
        /// </returns>
        private static IEnumerable<Isa5VariableProxy>
            GetImportExportResourceVariables(IIsa5Resource resource)
        {
            // process IAcfVariableCollectionProvider.Variables
            foreach (Isa5VariableProxy item in
                resource.Variables.OfType<Isa5VariableProxy>())
            {
                var symbol = item.GetVariable();
                // Only internal and connection kinds are exchanged; every other kind is skipped.
                if (symbol.Kind == AcfVariableKind.Internal
                    || symbol.Kind == AcfVariableKind.OutputConnection
                    || symbol.Kind == AcfVariableKind.InputConnection
                    || symbol.Kind == AcfVariableKind.InputOutputConnection)
                {
                    // kind
                    if ((symbol.Status & AcfElementStatus.Modified)
                        == AcfElementStatus.Modified)
                    {
                        // realy changed
                        yield return item;
                    }
                }
            }
        }

        #endregion Helpers
    }
}
