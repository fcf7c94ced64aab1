/*
 * Keeps the imported binding groups, with add and remove gated by the imported-binding-group
 * features given to the base. Before a group leaves, by single removal or by clear, each of that
 * group's own child collections is emptied through its binding list.
 */
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix;

namespace ZalveLia.ObviFen.Control
{
    public class Isa5ImportedBindingGroupCollection : Isa5Collection<IIsa5ImportedBindingGroup>
    {
        /// <summary>
        /// Creates a new collection
        /// </summary>
        /// <param name="importedBindingGroups">The resources</param>
        public Isa5ImportedBindingGroupCollection(IEnumerable<IIsa5ImportedBindingGroup> importedBindingGroups)
        : base(Isa5ControlFeatures.AddImportedBindingGroup, Isa5ControlFeatures.RemoveImportedBindingGroup, importedBindingGroups)
        {
        }

        /// <summary>
        /// Called when removing an item from the control
        /// </summary>
        /// <param name="index">The index</param>
        protected override void RemoveItemCore(int index)
        {
            // The item is fetched before the base removes it, since afterwards the index no longer
            // points at it.
            RemoveDependencies(this[index]);
            base.RemoveItemCore(index);
        }


        /// <summary>
        /// Clears all items
        /// </summary>
        protected override void ClearItemsCore()
        {
            foreach (IIsa5ImportedBindingGroup importedGroup in this)
            {
                RemoveDependencies(importedGroup);
            }
            base.ClearItemsCore();
        }

        /// <summary>
        /// Empties every child collection of the element, not just one of them.
        /// </summary>
        private static void RemoveDependencies(IAcfElement element)
        {
            foreach (IAcfCollection collection in element.GetCollections())
            {
                collection.BindingList.Clear();
            }
        }
    }
}
