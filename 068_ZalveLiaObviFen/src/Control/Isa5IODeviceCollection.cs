/*
 * Holds I/O devices, either empty or seeded from a sequence. Before a device leaves by removal or
 * by clearing, each of its child collections is emptied through its binding list.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix;

namespace ZalveLia.ObviFen.Control
{
	[Serializable]
	public class Isa5IODeviceCollection : Isa5Collection<IIsa5IODevice>
	{
		public Isa5IODeviceCollection()
			: base(Isa5ControlFeatures.AddIODevice, Isa5ControlFeatures.RemoveIODevice)
		{
		}

		public Isa5IODeviceCollection(IEnumerable<IIsa5IODevice> ioDevices)
			: base(Isa5ControlFeatures.AddIODevice, Isa5ControlFeatures.RemoveIODevice, ioDevices)
		{
		}

		protected override Type GetItemsTypeCore()
		{
			return typeof(Isa5IODevice);
		}

		protected override void RemoveItemCore(int index)
		{
			// The device is cleaned while it is still at index, before the base shifts the
			// remaining items down.
			RemoveDependencies(this[index]);
			base.RemoveItemCore(index);
		}

		protected override void ClearItemsCore()
		{
			foreach (var item in this)
			{
				RemoveDependencies(item);
			}
			// The devices are walked and cleaned before the base clear, since nothing remains to
			// visit afterwards.
			base.ClearItemsCore();
		}

		/// <summary>
		/// This clears the binding list of each collection the element reports, so nested items go
		/// with it.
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
