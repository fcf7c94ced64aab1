/*
 * Collection of data types that creates DataType items and resets each item's fields before the
 * item leaves the collection. It also finds a help topic link for IAcfDataType through the Aam
 * viewpoint's service provider. Single removal and full clearing both go through
 * RemoveInnerCollectionsItems first, then hand over to the base collection.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Collections;
using System;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
	public class DataTypeCollectionBase : CommonDataTypeCollection<IAcfDataType>, IAcfHelpLinkedPart
	{
		protected override Type GetItemsTypeCore()
		{
			return typeof( DataType );
		}

		protected override void RemoveItemCore( int index )
		{
			// The reset must come before the base call, while index still addresses the item being
			// removed.
			RemoveInnerCollectionsItems( this[index] as DataType );
			base.RemoveItemCore( index );
		}

		protected override void ClearItemsCore()
		{
			foreach( DataType removingItem in this )
				RemoveInnerCollectionsItems( removingItem );

			base.ClearItemsCore();
		}

		static void RemoveInnerCollectionsItems( DataType removingItem )
		{
			removingItem.ResetFields();
		}

		#region ZalveLia.Acf.Core.Authoring.IAcfHelpLinkedPart Members

		public string HelpLink
		{
			get 
			{
				var root = Aggregator as IAcfElement;
				if( root == null ) return string.Empty;

				var aam = root.GetViewpoint( AcfViewpoint.Aam ) as IAcfServiceProviderElement;
				if( aam == null ) return string.Empty;

				var helpLinkProvider = (IAcfHelpLinkProvider)aam.GetService( typeof( IAcfHelpLinkProvider ) );
				if( helpLinkProvider == null ) return string.Empty;

				return helpLinkProvider.GetHelpLink( typeof( IAcfDataType ), null ).HelpLink;
			}
		}

		public AcfHelpLinkFormat HelpLinkFormat
		{
			get { return AcfHelpLinkFormat.Topic; }
		}

		public string GetHelpLink( object ElementID )
		{
			// Per-element help links are not offered here; only the collection-level HelpLink
			// property yields a link.
			throw new NotSupportedException();
		}

		#endregion
	}
}
