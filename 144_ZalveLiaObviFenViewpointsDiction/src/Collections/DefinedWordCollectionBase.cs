/*
 * Collection of defined words that reports DefinedWord as its item type. It resolves a help link
 * through the owning element's Aam viewpoint, returning an empty string when any lookup step
 * yields null.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Collections;
using System;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary.Collections
{
	public class DefinedWordCollectionBase : ViewpointCollection<IAcfDefinedWord>, IAcfHelpLinkedPart
	{
		protected override Type GetItemsTypeCore()
		{
			return typeof( DefinedWord );
		}

		#region IAcfHelpLinkedPart Members

		public string HelpLink
		{
			get 
			{
				var root = Aggregator as IAcfElement;
				if( root == null ) return string.Empty;

				var aam = root.GetViewpoint( AcfViewpoint.Aam ) as IAcfServiceProviderElement;
				if( aam == null ) return string.Empty;

				// This is a direct cast, so a service that is not an IAcfHelpLinkProvider throws
				// InvalidCastException instead of returning empty.
				var helpLinkProvider = (IAcfHelpLinkProvider)aam.GetService( typeof( IAcfHelpLinkProvider ) );
				if( helpLinkProvider == null ) return string.Empty;

				return helpLinkProvider.GetHelpLink( typeof( IAcfDefinedWord ), null ).HelpLink;
			}
		}

		public AcfHelpLinkFormat HelpLinkFormat
		{
			get { return AcfHelpLinkFormat.Topic; }
		}

		#endregion
	}
}
