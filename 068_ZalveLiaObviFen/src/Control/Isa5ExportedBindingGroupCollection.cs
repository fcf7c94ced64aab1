/*
 * Holds a resource's exported binding groups, tying additions and removals to their feature
 * checks. Before a group is removed, or before all groups are cleared, every child collection of
 * that group is emptied so that its binding variables are removed with it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Network;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.FeatureMatrix;

namespace ZalveLia.ObviFen.Control
{
    public class Isa5ExportedBindingGroupCollection : Isa5Collection<IIsa5ExportedBindingGroup>
    {
           public Isa5ExportedBindingGroupCollection(IEnumerable<IIsa5ExportedBindingGroup> exportedBindingGroups, Isa5Resource parentResource)
            : base(Isa5ControlFeatures.AddExportedBindingGroup, Isa5ControlFeatures.RemoveExportedBindingGroup, exportedBindingGroups)
        { }


        protected override void RemoveItemCore(int index)
        {
            // Dependencies are cleared while the item can still be read at its index, before the
            // base removes it.
            RemoveDependencies(this[index]);
            base.RemoveItemCore(index);
        }

        protected override void ClearItemsCore()
        {
            foreach (var exportedBindingGroup in this)
            {
                RemoveDependencies(exportedBindingGroup);
            }

            base.ClearItemsCore();
        }

        private static void RemoveDependencies(IAcfElement element)
        {
            foreach (var collection in element.GetCollections())
            {
                // Clears each collection through its BindingList, leaving the group with no child
                // elements.
                collection.BindingList.Clear();
            }
        }
    }


}
