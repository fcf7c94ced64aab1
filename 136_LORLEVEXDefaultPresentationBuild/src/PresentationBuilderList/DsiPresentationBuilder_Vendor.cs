/*
 * Creates the vendor item for a DSI node, filled from the node before it is returned, and files it
 * under IVendorInfo; a source that is not an IDsiNode makes the cast throw.
 */
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using System;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
	public class DsiPresentationBuilder_Vendor : IRepositoryItemBuilder
	{
		public IRepositoryItem Create(object source)
		{
			var model = new DsiPresentationModel_Vendor((IDsiNode)source);
			model.RetrieveFromSourceObject();
			
			return model;
		}
		public Type GetInterfaceItemType
		{
			get
			{
				return typeof (IVendorInfo);
			}
		}
	}
}
