/*
 * Keeps a collection of sub-field items for a variable field model. Before any item leaves,
 * whether by a single removal or by a clear, the collection resets that item's variable fields. A
 * static Empty instance is a read-only subclass whose clear does nothing and which wires no owner
 * event handlers during post-initialization.
 */
using System;
using System.Collections.Generic;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Variables;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary.Collections
{
    public class VariableSubFieldCollectionBase : CommonVariableCollection<IAcfField>
    {
        public static readonly VariableSubFieldCollectionBase Empty = new EmptyCollection();

        protected override Type GetItemsTypeCore()
        {
            return typeof(VariableSubFieldModel);
        }

        protected override void RemoveItemCore(int index)
        {
            // Reads the item while it is still at index, so its fields are reset before the base
            // removal takes it out.
            RemoveInnerCollectionsItems(this[index] as VariableSubFieldModelBase);
            base.RemoveItemCore(index);
        }

        protected override void ClearItemsCore()
        {
            foreach (VariableSubFieldModelBase removingItem in this)
            {
                RemoveInnerCollectionsItems(removingItem);
            }
            base.ClearItemsCore();
        }
        private static void RemoveInnerCollectionsItems(VariableFieldModel removingItem)
        {
            removingItem.ResetVariableFields();            
        }

        /// <summary>
        /// Backs Empty; its constructor marks it read-only and sets it to raise item-changed events
        /// but not relayed ones.
        /// </summary>
        private class EmptyCollection : VariableSubFieldCollectionBase
        {
            public EmptyCollection()
            {
                RaiseItemChangedEvents = true;
                RaiseRelayedEvents = false;
                isReadOnlyAcfCollection = true;
            }

            protected override void ClearItemsCore()
            {
                return; // Empty collection cannot be modified.
            }

            protected override void PostInitializeCore(IAcfElement owner, System.ComponentModel.PropertyChangingEventHandler ownerOnPropertyChanging, System.ComponentModel.PropertyChangedEventHandler ownerOnPropertyChanged, System.ComponentModel.ListChangedEventHandler ownerOnListChanged)
            {
            }
        }

    }
}
