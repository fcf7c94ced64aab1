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
	#region class Isa5ArrayFieldCollection
	/// <summary>
	/// Represents a collection of array fields.
	/// </summary>
	/// <seealso cref="ZalveLia.ObviFen.Control.Iec61131.Isa5ArrayType" />
	/// <seealso cref="ZalveLia.ObviFen.ComponentModel.Isa5Collection{T}" />
	/// <seealso cref="ZalveLia.Acf.Control.Iec61131.IAcfArrayType" />
	/// <seealso cref="ZalveLia.Acf.Control.IAcfField" />
	/// <seealso cref="ZalveLia.ObviFen.Control.Isa5ArrayField" />
	public class Isa5ArrayFieldCollection : Isa5Collection<IAcfField> {
		/// <summary>
		/// Initializes a new instance of the <see cref="T:ZalveLia.ObviFen.Control.Isa5ArrayFieldCollection">Isa5ArrayFieldCollection</see> class.
		/// </summary>
		public Isa5ArrayFieldCollection()
			: base(Isa5ControlFeatures.AddArrayField, Isa5ControlFeatures.RemoveArrayField) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:ZalveLia.ObviFen.Control.Isa5ArrayFieldCollection">Isa5ArrayFieldCollection</see> class using the specified items to copy into the collection.
		/// </summary>
		/// <param name="items">The items to copy into the collection.
		/// </param>
		public Isa5ArrayFieldCollection([ZalveLia.Utility.NotNull] IEnumerable<IAcfField> items)
			: base(Isa5ControlFeatures.AddArrayField, Isa5ControlFeatures.RemoveArrayField, items) {
		}

		/// <summary>
		/// Returns the type of data stored in the collection.
		/// </summary>
		/// <returns>The type of data stored in the collection.
		/// </returns>
		protected override Type GetItemsTypeCore() {
			// Items handed out by this collection are described as Isa5ArrayField, even though the
			// collection is typed on IAcfField.
			return typeof(Isa5ArrayField);
		}

		/// <summary>
		/// Inserts an item to the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted.
		/// </param>
		/// <param name="item">The object to insert.
		/// </param>
		protected override void InsertItemCore(int index, IAcfField item) {
			// The parent assignment, the duplicate check and the insert all run under SyncRoot, so
			// another thread cannot slip in between the check and the insert.
			lock (this.SyncRoot) {
				#region Assure Parent
				// A field with no parent takes the collection's aggregator as its parent. Only
				// after this can the ownership check below pass for a freshly created field.
				if (item.Parent == null && this.GetAggregator() != null) {
					item.Parent = this.GetAggregator();
				}
				#endregion Assure Parent

				#region Try to avoid inserting twice the same item
				// Inserting a field that is already here and owned by this aggregator does
				// nothing. A field with another parent is inserted even if it is already present.
				if (this.IsOwnedItem(item) && this.Contains(item)) {
					return;
				}
				#endregion Try to avoid inserting twice the same item

				base.InsertItemCore(index, item);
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
		protected bool IsOwnedItem(IAcfElement item) {
			// A null item is rejected with ArgumentNullException and is never inserted.
			if (item == null) {
				throw new ArgumentNullException("item");
			}

			// Ownership is judged by reference identity of the parent, not by equality.
			return object.ReferenceEquals(item.Parent, this.GetAggregator());
		}
		#endregion class Method IsOwnedItem
	}
	#endregion class Isa5ArrayFieldCollection
} // namespace ZalveLia.ObviFen.Control
