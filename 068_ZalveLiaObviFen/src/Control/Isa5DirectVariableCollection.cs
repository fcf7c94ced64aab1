/*
 * Holds the direct variables of a control element. Before an item leaves the list, by removal or
 * by clearing, this collection empties every child collection of that item.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix;

namespace ZalveLia.ObviFen.Control
{
	[Serializable]
	public class Isa5DirectVariableCollection : Isa5Collection<IAcfPartialDirectVariable>
	{
		public Isa5DirectVariableCollection(IEnumerable<IAcfPartialDirectVariable> collection)
			: base(Isa5ControlFeatures.AddDirectVariable, Isa5ControlFeatures.RemoveDirectVariable, collection)
		{
		}

		/// <summary>
		/// The base is given the concrete element type, not the interface the list is typed by.
		/// </summary>
		protected override Type GetItemsTypeCore()
		{
			return typeof(Isa5DirectVariable);
		}

		protected override void RemoveItemCore(int index)
		{
			// The item is cleaned while it is still at index. After the base removal, this[index]
			// would be another item or out of range.
			RemoveDependencies(this[index]);
			base.RemoveItemCore(index);
		}

		protected override void ClearItemsCore()
		{
			foreach (var item in this)
			{
				RemoveDependencies(item);
			}
			// Each item is cleaned before the base clears the list, because after clearing there
			// is nothing left to walk.
			base.ClearItemsCore();
		}

		private static void RemoveDependencies(IAcfElement element)
		{
			foreach (var collection in element.GetCollections())
			{
				collection.BindingList.Clear();
			}
		}
	}
}
