/*
 * Keeps a collection of variable views that skips an insert when the item belongs to this
 * collection's aggregator and is already present. Before any item leaves, whether removed singly
 * or by clearing, the binding lists of all its collections are emptied.
 */
#region Using Directives

using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control.Iec61131;

#endregion

namespace ZalveLia.ObviFen.Control
{

	public class Isa5BindingVariableCollection :
		Isa5Collection<IIsa5VariableView>
	{
		public Isa5BindingVariableCollection(
			System.Collections.Generic.IEnumerable<IIsa5VariableView> bindingVariables)
			: base(bindingVariables)
		{
		}

		protected override void InsertItemCore(int index, IIsa5VariableView item)
		{
			// The duplicate check applies only to owned items, so a view with another parent can
			// be inserted even if it is already present.
			if (this.IsOwnedItem(item) && Contains(item))
			{
				return;
			}
			base.InsertItemCore(index, item);
		}

		protected override void RemoveItemCore(int index)
		{
			// The item is read before the base removal, because after removal the index points at
			// a different item or past the end.
			RemoveDependencies(this[index]);
			base.RemoveItemCore(index);
		}

		protected override void ClearItemsCore()
		{
			foreach (var item in this)
			{
				RemoveDependencies(item);
			}

			base.ClearItemsCore();
		}

		private static void RemoveDependencies(IAcfElement element)
		{
			foreach (var collection in element.GetCollections())
			{
				collection.BindingList.Clear();
			}
		}

		protected bool IsOwnedItem(IIsa5VariableView item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}
			return ReferenceEquals(item.Parent, GetAggregator());
		}
	}
}
