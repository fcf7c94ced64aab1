/*
 * Keeps a resource's imported binding groups under an "ImportedGroups" element, with each group
 * handled by XImportedBindingGroup. Export writes every Isa5ImportedBindingGroup that is not
 * marked for 61499. Import builds one shared symbol table and matches XML groups to resource
 * groups by GroupId. A matched group gets its project path and resource number refreshed from the
 * XML. An unmatched one is created with those values and added before its content is imported.
 * Clean then removes resource groups whose id the XML does not list.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XImportedBindingGroups : XmlBase
    {
        private XmlCollection<XImportedBindingGroup> _collection;
        public override string ElementName
        {
            get { return "ImportedGroups"; }
        }

        /// <summary>
        /// Created on first use over the current Element; Export casts it back to XmlCollection in
        /// order to add.
        /// </summary>
        public virtual IEnumerable<XImportedBindingGroup> Collection
        {
            get { return _collection ?? (_collection = new XmlCollection<XImportedBindingGroup>(Element)); }
        }

        public void Export(Isa5Resource res, ExportOptions options)
        {
            foreach (var bindingGroup in res.ImportedBindingGroups.OfType<Isa5ImportedBindingGroup>())
            {
                if (!bindingGroup.IsFor61499)
                {
                    var xBindingGroup = new XImportedBindingGroup();
                    xBindingGroup.Export(res, bindingGroup, options);
                    ((XmlCollection<XImportedBindingGroup>)Collection).Add(xBindingGroup);
                }
            }
        }

        public virtual void Import(Isa5Resource res, ImportOptions options)
        {
            // Built once and shared by every group's import.
            IAcfSymbolicElementTable symbolTable = res.CreateSymbolicElementTable();

            foreach (var xBindingGroup in Collection)
            {
                // The id is read once into a local, so the lookup lambda compares against that
                // value.
                var groupId = xBindingGroup.GroupId;
                var bindingGroup = res.ImportedBindingGroups.OfType<Isa5ImportedBindingGroup>().FirstOrDefault(b => b.GroupId == groupId);
                if (bindingGroup != null)
                {
                    // An existing group takes its project path and resource number from the XML
                    // before its variables are imported.
                    bindingGroup.ProjectRelPath = xBindingGroup.ProjectPath;
                    bindingGroup.ResourceNumber = xBindingGroup.ResourceNb;
                    xBindingGroup.Import(res, symbolTable, bindingGroup, options);
                }
                else
                {
                    // The checked cast throws OverflowException rather than wrapping when the id
                    // is outside int range, e.g. 3000000000.
                    bindingGroup = res.CreateImportedBindingGroup(checked((int)xBindingGroup.GroupId), xBindingGroup.ProjectPath, xBindingGroup.ResourceNb);
                    res.ImportedBindingGroups.Add(bindingGroup);
                    xBindingGroup.Import(res, symbolTable, bindingGroup, options);
                }
            }
            // Removal happens only after every XML group has been applied.
            Clean(res, options);
        }

        public void Clean(Isa5Resource res, ImportOptions options)
        {
            // Any group of this type whose id is not in the XML is removed. ToArray snapshots the
            // matches, so removing them in the loop is allowed.
            var groupsToRemove = res.ImportedBindingGroups.OfType<ZalveLia.ObviFen.Control.Isa5ImportedBindingGroup>()
                                                          .Where(g => !Collection.Any(xg => xg.GroupId == g.GroupId))
                                                          .ToArray();

            foreach (var group in groupsToRemove)
            {
                res.ImportedBindingGroups.Remove(group);
            }
        }
    }
}
