/*
 * Keeps the I/O device instances of a resource and exposes the same list as device nodes. Each
 * node member casts to or from IIsa5IODeviceInstance and hands the call to the typed list.
 * Inserting or replacing an item assigns its order. Removing or clearing first strips the item's
 * direct variables, OEM parameter values and simple device references, then its child collections.
 * Items carrying the IndirectStatus flags are skipped.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Network;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix;

namespace ZalveLia.ObviFen.Control
{
	[Serializable]
	/// <summary>
	/// The I/O device instances of a resource; the same list is the resource's device nodes (IAcfCollection of
	/// IAcfDeviceNode) that the I/O wiring editor shows and removes.
	/// </summary>
	public class Isa5ResourceIODeviceCollection : Isa5CollectionEx<IIsa5IODeviceInstance>, IAcfCollection<IAcfDeviceNode>
	{
		public Isa5ResourceIODeviceCollection()
		{
		}

		public Isa5ResourceIODeviceCollection(IEnumerable<IIsa5IODeviceInstance> devices)
			: base(devices)
		{
		}

		#region IAcfCollection<IAcfDeviceNode> Members

		IAcfDeviceNode IList<IAcfDeviceNode>.this[int index]
		{
			get { return (IAcfDeviceNode)this[index]; }
			// The setter casts, so a node that is not an IIsa5IODeviceInstance throws
			// InvalidCastException.
			set { this[index] = (IIsa5IODeviceInstance)value; }
		}

		bool ICollection<IAcfDeviceNode>.IsReadOnly
		{
			get { return false; }
		}

		int IList<IAcfDeviceNode>.IndexOf(IAcfDeviceNode item)
		{
			// A node of another type becomes null through as, and null is what gets looked up.
			return IndexOf(item as IIsa5IODeviceInstance);
		}

		void IList<IAcfDeviceNode>.Insert(int index, IAcfDeviceNode item)
		{
			Insert(index, (IIsa5IODeviceInstance)item);
		}

		void ICollection<IAcfDeviceNode>.Add(IAcfDeviceNode item)
		{
			Add((IIsa5IODeviceInstance)item);
		}

		bool ICollection<IAcfDeviceNode>.Contains(IAcfDeviceNode item)
		{
			return Contains(item as IIsa5IODeviceInstance);
		}

		void ICollection<IAcfDeviceNode>.CopyTo(IAcfDeviceNode[] array, int arrayIndex)
		{
			// Copies from a list snapshot of the cast items.
			Nodes().ToList().CopyTo(array, arrayIndex);
		}

		bool ICollection<IAcfDeviceNode>.Remove(IAcfDeviceNode item)
		{
			return Remove(item as IIsa5IODeviceInstance);
		}

		void IAcfCollection<IAcfDeviceNode>.AddRange(IEnumerable<IAcfDeviceNode> collection)
		{
			// Cast is lazy, so a node of the wrong type throws only when AddRange reaches it.
			AddRange(collection.Cast<IIsa5IODeviceInstance>());
		}

		IEnumerator<IAcfDeviceNode> IEnumerable<IAcfDeviceNode>.GetEnumerator()
		{
			return Nodes().GetEnumerator();
		}

		// Cast would find this collection itself as the IEnumerable of device nodes and enumerate it again.
		private IEnumerable<IAcfDeviceNode> Nodes()
		{
			return ((IEnumerable<IIsa5IODeviceInstance>)this).Select(d => (IAcfDeviceNode)d);
		}

		#endregion

		protected override Type GetItemsTypeCore()
		{
			return typeof(Isa5ResourceIODevice);
		}

		protected override void InsertItemCore(int index, IIsa5IODeviceInstance item)
		{
			// The order is set after the base insert because SetItemOrder reads the item back at
			// index.
			base.InsertItemCore(index, item);
			SetItemOrder(index);
		}

		protected override void SetItemCore(int index, IIsa5IODeviceInstance item)
		{
			base.SetItemCore(index, item);
			SetItemOrder(index);
		}

		protected override void RemoveItemCore(int index)
		{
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
			// Se está em superclasse, não remove.
			if ((element.Status & AcfElementStatus.IndirectStatus) == AcfElementStatus.IndirectStatus)
			{
				return;
			}

			var complex = element as IIsa5IODeviceInstance;
			if (complex != null)
			{
				RemoveInnerCollectionsItems(complex);
			}
			
			foreach (var collection in element.GetCollections())
			{
				collection.BindingList.Clear();
			}
		}

		private void SetItemOrder(int index)
		{
			// A ordenação não será definida para os elementos internos da coleção.
			if (((Isa5ResourceIODevice)this[index]).GetParentIoDeviceInstance() != null)
			{
				// Items with a parent device instance are forced to 0. Other items get an order
				// from Isa5OrderedElement.SetOrder under the collection's SyncRoot.
				this[index].Order = 0;
			}
			else
			{
				Isa5OrderedElement.SetOrder(this, index, SyncRoot);

			}
		}

		/// <summary>
		/// Each loop re-reads the first item on every pass until its collection is empty, so
		/// nothing is removed from a sequence being enumerated. Direct variables go through
		/// RemoveDirectVariable on the instance, not through the list.
		/// </summary>
		private static void RemoveInnerCollectionsItems(IIsa5IODeviceInstance removingItem)
		{
			while (removingItem.DirectVariables.Any())
			{
				removingItem.RemoveDirectVariable(removingItem.DirectVariables.First());
			}

			while (removingItem.OemParameterValues.Any())
			{
				removingItem.OemParameterValues.Remove(removingItem.OemParameterValues.First());
			}

			while (removingItem.SimpleIoDeviceInstanceReferences.Any())
			{
				removingItem.SimpleIoDeviceInstanceReferences.Remove(
					removingItem.SimpleIoDeviceInstanceReferences.First());
			}
		}
	}
}
