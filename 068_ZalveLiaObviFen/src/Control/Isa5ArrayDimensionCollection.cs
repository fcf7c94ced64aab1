using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.ObviFen.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalveLia.ObviFen.Control {
	#region class Isa5ArrayDimensionCollection
	/// <summary>
	/// Represents a collection of array dimensions.
	/// </summary>
	/// <seealso cref="ZalveLia.ObviFen.ComponentModel.Isa5Collection{T}" />
	/// <seealso cref="ZalveLia.Acf.Control.IAcfArrayDimension" />
	public sealed class Isa5ArrayDimensionCollection : Isa5Collection<IAcfArrayDimension> {
		/// <summary>
		/// Initializes a new instance of the <see cref="T:ZalveLia.ObviFen.Control.Isa5ArrayDimensionCollection">Isa5ArrayDimensionCollection</see> class.
		/// </summary>
		public Isa5ArrayDimensionCollection()
			: base(Isa5ControlFeatures.AddArrayDimension, Isa5ControlFeatures.RemoveArrayDimension) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:ZalveLia.ObviFen.Control.Isa5ArrayDimensionCollection">Isa5ArrayDimensionCollection</see> class using the specified items to copy into the collection.
		/// </summary>
		/// <param name="items">The items to copy into the collection.
		/// </param>
		public Isa5ArrayDimensionCollection([ZalveLia.Utility.NotNull] IEnumerable<IAcfArrayDimension> items)
			: base(Isa5ControlFeatures.AddArrayDimension, Isa5ControlFeatures.RemoveArrayDimension, items) {
		}

		/// <summary>
		/// Returns the type of data stored in the collection.
		/// </summary>
		/// <returns>The type of data stored in the collection.
		/// </returns>
		protected override Type GetItemsTypeCore() {
			// Items are described as Isa5ArrayDimensionProxy, although the collection is typed on
			// IAcfArrayDimension.
			return typeof(Isa5ArrayDimensionProxy);
		}

		/// <summary>
		/// Inserts an item to the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted.
		/// </param>
		/// <param name="item">The object to insert.
		/// </param>
		protected override void InsertItemCore(int index, IAcfArrayDimension item) {
			// Unlike the array field collection, there is no lock here and the parent is not
			// assigned. An item with no parent is owned only if the aggregator is also null.
			if (this.IsOwnedItem(item) && this.Contains(item)) {
				return;
			}

			base.InsertItemCore(index, item);
		}

		/// <summary>
		/// Removes an item from the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the item to remove.
		/// </param>
		protected override void RemoveItemCore(int index) {
			// The removed dimension's own child collections are emptied first, while the item is
			// still reachable by index.
			RemoveDependencies(this[index]);

			base.RemoveItemCore(index);
		}

		/// <summary>
		/// Clears all items in the collection.
		/// </summary>
		protected override void ClearItemsCore() {
			// Each item's dependencies are cleared before the base clears the list, because the
			// items cannot be reached after that.
			foreach (IAcfArrayDimension item in this) {
				RemoveDependencies(item);
			}

			base.ClearItemsCore();
		}

		/// <summary>
		/// Removes the dependencies.
		/// </summary>
		/// <param name="element">The element.</param>
		private static void RemoveDependencies(IAcfElement element) {
			// Clears every collection the element exposes, through its binding list, so clearing
			// probably raises list-change notifications.
			foreach (IAcfCollection collection in element.GetCollections()) {
				collection.BindingList.Clear();
			}
		}

		#region class Method IsOwnedItem
		/// <summary>
		/// Determines whether the specified element at the time it was created or not is owned by this ZalveLia's component model component.
		/// </summary>
		/// <param name="item">The specified element.
		/// </param>
		/// <returns><see langword="true" /> if the specified element is owned this ZalveLia's component model component; otherwise, <see langword="false" />.
		/// </returns>
		/// <exception cref="ArgumentNullException">Thrown when <paramref name="item" /> is <b>null</b>.
		/// </exception>
		private bool IsOwnedItem(IAcfElement item) {
			if (item == null) {
				throw new ArgumentNullException("item");
			}

			return object.ReferenceEquals(item.Parent, this.GetAggregator());
		}
		#endregion class Method IsOwnedItem
	}
	#endregion class Isa5ArrayDimensionCollection
} // namespace ZalveLia.ObviFen.Control
