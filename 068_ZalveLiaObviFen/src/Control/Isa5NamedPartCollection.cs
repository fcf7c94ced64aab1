using System;
using System.Collections;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.ObviFen.ComponentModel;

namespace ZalveLia.ObviFen.Control
{
	/// <summary>
	/// A collection of information elements condensed in a symbolic node.
	/// </summary>
	/// <typeparam name="T">The type of elements condensed in this instance.</typeparam>
	public class Isa5NamedPartCollection<T> : Isa5Collection<T> where T : class,
		IAcfSymbolicElement
	{
		/// <summary>Constructor</summary>
		/// <param name="addFeature">set to <see cref="Guid">null</see>
		/// if you don't want to have this features</param>
		/// <param name="removeFeature">set to <see cref="Guid">null</see>
		/// if you don't want to have this features</param>
		public Isa5NamedPartCollection(Guid addFeature,
			Guid removeFeature) : base(addFeature, removeFeature)
		{

		}

		/// <summary>Constructor</summary>
		/// <param name="addFeature">set to <see cref="Guid">null</see>
		/// if you don't want to have this features</param>
		/// <param name="removeFeature">set to <see cref="Guid">null</see>
		/// if you don't want to have this features</param>
		/// <param name="defaultItemName">
		/// The base name given to a newly inserted item when the item's
		/// <see cref="IAcfSymbolicElement.Name"/> is null or empty.
		/// </param>
		public Isa5NamedPartCollection(Guid addFeature, Guid removeFeature,
			string defaultItemName) :
			base(addFeature, removeFeature)
		{
			// A null DefaultItemName turns auto-naming off; an empty one is used as the base name
			// as given.
			DefaultItemName = defaultItemName;
		}

		/// <summary>Constructor</summary>
		/// <param name="addFeature">set to <see cref="Guid">null</see>
		/// if you don't want to have this features</param>
		/// <param name="removeFeature">set to <see cref="Guid">null</see>
		/// if you don't want to have this features</param>
		public Isa5NamedPartCollection(Guid addFeature, Guid removeFeature,
			IEnumerable<T> initialCollection) : base(addFeature, removeFeature, initialCollection)
		{
		}

		/// <summary>Constructor</summary>
		/// <param name="addFeature">set to <see cref="Guid">null</see>
		/// if you don't want to have this features</param>
		/// <param name="removeFeature">set to <see cref="Guid">null</see>
		/// if you don't want to have this features</param>
		/// <param name="defaultItemName">
		/// The base name given to a newly inserted item when the item's
		/// <see cref="IAcfSymbolicElement.Name"/> is null or empty.
		/// </param>
		public Isa5NamedPartCollection(Guid addFeature, Guid removeFeature,
			IEnumerable<T> initialCollection, string defaultItemName) : base(addFeature, removeFeature,
			initialCollection)
		{
			DefaultItemName = defaultItemName;
		}

		/// <summary>Constructor</summary>
		public Isa5NamedPartCollection(IList<T> list) : base(list)
		{
		}

		/// <summary>Constructor</summary>
		/// <param name="list">An associated list to serve as the backing store for this instance.</param>
		/// <param name="defaultItemName">
		/// The base name given to a newly inserted item when the item's
		/// <see cref="IAcfSymbolicElement.Name"/> is null or empty.
		/// </param>
		public Isa5NamedPartCollection(IList<T> list,
			string defaultItemName) : base(list)
		{
			DefaultItemName = defaultItemName;
		}

		/// <summary>
		/// Inserts an element into the <see cref="Isa5NamedPartCollection{T}"/> at the
		/// specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted.</param>
		/// <param name="item">The object to insert.</param>
		protected override void InsertItemCore(int index, T item)
		{
			// Naming runs after the insert so MakeUniqueName sees the new item as part of this
			// collection.
			base.InsertItemCore(index, item);
			SetDefaultItemNameIfRequired(item);
		}

		/// <summary>
		/// Makes sure that the inserted item has a name.l
		/// </summary>
		/// <param name="item">inserted item </param>
		protected virtual void SetDefaultItemNameIfRequired(T item)
		{
			// Items that already have a name keep it, even if it repeats another item's name.
			if (DefaultItemName != null && String.IsNullOrEmpty(item.Name))
			{
				// With a base of "Input", existing "Input1" and "Input2" are matched by this
				// pattern so the new name avoids them.
				string regex = DefaultItemName + @"(?<number>\d+)";
				item.Name = Isa5SymbolicElement.MakeUniqueName(this, DefaultItemName, regex);
			}
		}

		/// <summary>Gets and sets a basename for the item</summary>
		public string DefaultItemName
		{
			get; set;
		}
	}
}
