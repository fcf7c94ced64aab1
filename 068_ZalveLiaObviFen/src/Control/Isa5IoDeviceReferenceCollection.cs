/*
 * Holds the board-list references of an I/O device. Before a reference is removed or the list is
 * cleared, this collection empties the child collections of that reference.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix;

namespace ZalveLia.ObviFen.Control
{
	[Serializable]
	public class Isa5IoDeviceReferenceCollection : Isa5Collection<IIsa5BoardList>
	{
		public Isa5IoDeviceReferenceCollection()
			: base(Isa5ControlFeatures.AddIOBoardList, Isa5ControlFeatures.RemoveIOBoardList)
		{
		}

		public Isa5IoDeviceReferenceCollection(IEnumerable<IIsa5BoardList> boardList)
			: base(Isa5ControlFeatures.AddIOBoardList, Isa5ControlFeatures.RemoveIOBoardList, boardList)
		{
		}

		protected override Type GetItemsTypeCore()
		{
			return typeof(Isa5IoDeviceReference);
		}

		protected override void RemoveItemCore(int index)
		{
			// The reference is cleaned while it is still at index, before the base removal shifts
			// the following items.
			RemoveDependencies(this[index]);
			base.RemoveItemCore(index);
		}

		protected override void ClearItemsCore()
		{
			foreach (var item in this)
			{
				RemoveDependencies(item);
			}
			// Every reference is cleaned first. The base clear then empties the list.
			base.ClearItemsCore();
		}

		/// <summary>
		/// This clears each child collection through its binding list, dropping items nested under
		/// the element.
		/// </summary>
		private static void RemoveDependencies(IAcfElement element)
		{
			foreach (var collection in element.GetCollections())
			{
				collection.BindingList.Clear();
			}
		}
	}
}
