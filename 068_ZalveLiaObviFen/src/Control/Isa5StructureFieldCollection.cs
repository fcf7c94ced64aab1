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
	#region class Isa5StructureFieldCollection
	/// <summary>
	/// Represents a collection of structure fields.
	/// </summary>
	/// <seealso cref="ZalveLia.ObviFen.Control.Iec61131.Isa5StructureType" />
	/// <seealso cref="ZalveLia.ObviFen.ComponentModel.Isa5Collection{T}" />
	/// <seealso cref="ZalveLia.Acf.Control.IAcfStructureType" />
	/// <seealso cref="ZalveLia.Acf.Control.IAcfField" />
	/// <seealso cref="ZalveLia.ObviFen.Control.Isa5StructureField" />
	public class Isa5StructureFieldCollection : Isa5Collection<IAcfField> {
		/// <summary>
		/// Returns an empty <see cref="T:ZalveLia.ObviFen.Control.Isa5StructureFieldCollection">Isa5StructureFieldCollection</see>.
		/// </summary>
		public static readonly Isa5StructureFieldCollection Empty = new Isa5StructureFieldCollection();

		/// <summary>
		/// Initializes a new instance of the <see cref="T:ZalveLia.ObviFen.Control.Isa5StructureFieldCollection">Isa5StructureFieldCollection</see> class.
		/// </summary>
		public Isa5StructureFieldCollection()
			: base(Isa5ControlFeatures.AddStructureField, Isa5ControlFeatures.RemoveStructureField) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:ZalveLia.ObviFen.Control.Isa5StructureFieldCollection">Isa5StructureFieldCollection</see> class using the specified items to copy into the collection.
		/// </summary>
		/// <param name="items">The items to copy into the collection.
		/// </param>
		public Isa5StructureFieldCollection([ZalveLia.Utility.NotNull] IEnumerable<IAcfField> items)
			: base(Isa5ControlFeatures.AddStructureField, Isa5ControlFeatures.RemoveStructureField, items) {
		}

		/// <summary>
		/// Returns the type of data stored in the collection.
		/// </summary>
		/// <returns>The type of data stored in the collection.
		/// </returns>
		protected override Type GetItemsTypeCore() {
			return typeof(Isa5StructureField);
		}

		/// <summary>
		/// Inserts an item to the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted.
		/// </param>
		/// <param name="item">The object to insert.
		/// </param>
		protected override void InsertItemCore(int index, IAcfField item) {
			// An owned item that is already present is ignored, so it also keeps its name and does
			// not get a default one.
			if (IsOwnedItem(item) && this.Contains(item)) {
				return;
			}

			base.InsertItemCore(index, item);

			// The default name is given after insertion, so the new item's name is made unique
			// against the collection that already contains it.
			SetDefaultStructureFieldNameIfRequired(item);
		}

		/// <summary>
		/// Removes an item from the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the item to remove.
		/// </param>
		protected override void RemoveItemCore(int index) {
			RemoveDependencies(this[index]);

			base.RemoveItemCore(index);
		}

		/// <summary>
		/// Clears all items in the collection.
		/// </summary>
		protected override void ClearItemsCore() {
			foreach (IAcfField item in this) {
				RemoveDependencies(item);
			}

			base.ClearItemsCore();
		}

		/// <summary>
		/// Removes the dependencies.
		/// </summary>
		/// <param name="element">The element.</param>
		private static void RemoveDependencies(IAcfElement element) {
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
		protected bool IsOwnedItem(IAcfElement item) {
			if (item == null) {
				throw new ArgumentNullException("item");
			}

			return object.ReferenceEquals(item.Parent, this.GetAggregator());
		}
		#endregion class Method IsOwnedItem

		private void SetDefaultStructureFieldNameIfRequired(IAcfField item) {
			// Only an exactly empty name is replaced; a null name is kept as it is.
			if (item.Name == string.Empty) {
				SetDefaultStructureFieldName(item);
			}
		}

		private void SetDefaultStructureFieldName(IAcfField item) {
			string unnamedIdentifier = Globalization.Control.NewFieldIdentifier;
			// The pattern matches the localized identifier followed by digits. The identifier is
			// put in unescaped, so any regex metacharacters in the localized text would act as
			// pattern syntax.
			string regexForDefaultUnnamedFeature = unnamedIdentifier + "(?<number>\\d+)";

			// A unique name is generated from the localized identifier, using the numbered names
			// already in the collection that match the pattern.
			item.Name = Isa5SymbolicElement.MakeUniqueName(this.Cast<IAcfSymbolicElement>(), unnamedIdentifier, regexForDefaultUnnamedFeature);
		}
	}
	#endregion class Isa5StructureFieldCollection
} // namespace ZalveLia.ObviFen.Control
