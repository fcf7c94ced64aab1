namespace ZalveLia.ObviFen.Control
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using ZalveLia.Acf;
    using ZalveLia.ObviFen.ComponentModel;
    using ZalveLia.ObviFen.FeatureMatrix;

    /// <summary>
    /// Represents a collection of Isa5IoDeviceInstanceReference objects.
    /// </summary>
    public class Isa5IoDeviceInstanceReferenceCollection : Isa5Collection<IIsa5ComplexInstanceList>
    {
        /// <summary>
        /// Initializes a new instance of the Isa5IoDeviceInstanceReferenceCollection class.
        /// </summary>
        ///
        /// <param name="items">
        /// An existing list of IIsa5ComplexInstanceList references.
        /// </param>
        public Isa5IoDeviceInstanceReferenceCollection(IEnumerable<IIsa5ComplexInstanceList> items)
            : base(Isa5ControlFeatures.AddIODevice, Isa5ControlFeatures.RemoveIODevice, items)
        {
        }

        /// <summary>
        /// Returns the specific collection type to which this collection is restricted to. <br/>
        /// The default is Object.
        /// </summary>
        ///
        /// <returns>Returns the specific collection type to which this collection is restricted to.</returns>
        protected override Type GetItemsTypeCore()
        {
            return typeof(Isa5IoDeviceInstanceReference);
        }

        /// <summary>
        /// Inserts an element into the Collection at the specified index.
        /// </summary>
        ///
        /// <param name="index">
        /// The zero-based index at which element should be inserted.
        /// </param>
        /// <param name="item">
        /// The element to insert.
        /// </param>
        protected override void InsertItemCore(int index, IIsa5ComplexInstanceList item)
        {
            base.InsertItemCore(index, item);
            // The order is recomputed after the base insert, so the index refers to the item's
            // final position.
            SetItemOrder(index);
        }

        /// <summary>
        /// Overrides the set method inorder to calculate the new order number
        /// of the item in the given index
        /// </summary>
        /// <param name="index">Index of the item to set</param>
        /// <param name="item">Item object to set in the index</param>
        protected override void SetItemCore(int index, IIsa5ComplexInstanceList item)
        {
            base.SetItemCore(index, item);
            SetItemOrder(index);
        }

        /// <summary>
        /// Calculates the order number and updates in the database for the item in the given index
        /// </summary>
        /// <param name="index">Index of the item whose order number has to be saved in the database</param>
        private void SetItemOrder(int index)
        {
            // Locks on the collection's SyncRoot while the order at this index is written to the
            // database.
            Isa5OrderedElement.SetOrder(this, index, this.SyncRoot);
        }
    }
}
