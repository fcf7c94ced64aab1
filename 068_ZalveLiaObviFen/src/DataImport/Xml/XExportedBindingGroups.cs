/*
 * Keeps a resource's exported binding groups under an "ExportedGroups" element, with each group
 * handled by XExportedBindingGroup. Export writes every group that is not marked for 61499. Import
 * builds one symbol table and shares it across all groups. It matches each XML group to a resource
 * group by GroupId, creating and adding a group with that id when none matches, and then lets the
 * group import its own content. Clean runs at the end and removes resource groups whose id is not
 * in the XML.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Control.Iec61499;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XExportedBindingGroups : XmlBase
    {
        private XmlCollection<XExportedBindingGroup> _collection;
        public override string ElementName
        {
            get { return "ExportedGroups"; }
        }

        /// <summary>
        /// Exposed as IEnumerable but backed by an XmlCollection created on first use, so Export
        /// casts it back in order to add.
        /// </summary>
        public virtual IEnumerable<XExportedBindingGroup> Collection
        {
            get { return _collection ?? (_collection = new XmlCollection<XExportedBindingGroup>(Element)); }
        }

        public void Export(Isa5Resource res, ExportOptions options)
        {
            foreach (var bindingGroup in res.ExportedBindingGroups)
            {
                if (!bindingGroup.IsFor61499)
                {
                    var xBindingGroup = new XExportedBindingGroup();
                    xBindingGroup.Export(res, bindingGroup, options);
                    ((XmlCollection<XExportedBindingGroup>)Collection).Add(xBindingGroup);
                }
            }
        }

        public virtual void Import(Isa5Resource res, ImportOptions options)
        {
            // The symbol table is built once before the loop, and every group resolves its
            // variable names against it.
            IAcfSymbolicElementTable symbolTable = res.CreateSymbolicElementTable();

            foreach (var xBindingGroup in Collection)
            {
                var bindingGroup = res.ExportedBindingGroups.OfType<Isa5ExportedBindingGroup>().FirstOrDefault(b => b.GroupId == xBindingGroup.GroupId);
                if (bindingGroup != null) { xBindingGroup.Import(res, symbolTable, bindingGroup, options); }
                else
                {
                    // The new group receives the XML id and is added to the resource before its
                    // variables are imported.
                    bindingGroup = (Isa5ExportedBindingGroup)res.CreateExportedBindingGroup();
                    bindingGroup.GroupId = xBindingGroup.GroupId;
                    res.ExportedBindingGroups.Add(bindingGroup);
                    xBindingGroup.Import(res, symbolTable, bindingGroup, options);
                }
            }
            // Clean runs only after every XML group has been applied.
            Clean(res, options);
        }

        public void Clean(Isa5Resource res, ImportOptions options)
        {
            // Only the id is compared. A group of this type whose id is absent from the XML is
            // removed whatever its 61499 flag, e.g. resource ids 1, 2, 5 against XML ids 1, 5
            // removes group 2. ToArray snapshots the result before removal.
            var groupsToRemove = res.ExportedBindingGroups.OfType<ZalveLia.ObviFen.Control.Isa5ExportedBindingGroup>()
                                                          .Where(g => !Collection.Any(xg => xg.GroupId == g.GroupId))
                                                          .ToArray();

            foreach (var group in groupsToRemove)
            {
                res.ExportedBindingGroups.Remove(group);
            }
        }
    }
}
