/*
 * Collection of fields that creates Field items and resets each item's fields before the base
 * collection removes or clears it. It also exposes one shared, read-only Empty instance.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Collections;
using System;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
	public class FieldCollectionBase : CommonDataTypeCollection<IAcfField>
	{
		protected override Type GetItemsTypeCore()
		{
			return typeof( Field );
		}

		protected override void RemoveItemCore( int index )
		{
			RemoveInnerCollectionsItems( this[index] as Field );
			base.RemoveItemCore( index );
		}

		protected override void ClearItemsCore()
		{
			foreach( Field removingItem in this )
				RemoveInnerCollectionsItems( removingItem );

			base.ClearItemsCore();
		}

		static void RemoveInnerCollectionsItems( Field removingItem )
		{
			removingItem.ResetFields();
		}

		/// <summary>
		/// The shared instance is marked read-only, ignores clearing and attaches no owner handlers
		/// during post-initialization, so the same object can be reused without gaining an owner.
		/// </summary>
		public static readonly FieldCollectionBase Empty = new EmptyCollection();

		class EmptyCollection : FieldCollectionBase
		{
			public EmptyCollection()
			{
				isReadOnlyAcfCollection = true;
			}

			protected override void ClearItemsCore()
			{
			}

			protected override void PostInitializeCore( IAcfElement owner, System.ComponentModel.PropertyChangingEventHandler ownerOnPropertyChanging, System.ComponentModel.PropertyChangedEventHandler ownerOnPropertyChanged, System.ComponentModel.ListChangedEventHandler ownerOnListChanged )
			{
			}
		}
	}
}
