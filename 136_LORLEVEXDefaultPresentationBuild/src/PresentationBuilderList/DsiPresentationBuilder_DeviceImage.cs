/*
 * Creates the device image item for a DSI node, already holding the node's large image, and files
 * it under IDeviceImages; a source that is not an IDsiNode makes the cast throw.
 */
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using System;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
	public class DsiPresentationBuilder_DeviceImage : IRepositoryItemBuilder
	{
		public IRepositoryItem Create(object source)
		{
			var model = new DsiPresentationModel_DeviceImage((IDsiNode)source);
			model.RetrieveFromSourceObject();
			
			return model;
		}
		public Type GetInterfaceItemType
		{
			get
			{
				return typeof (IDeviceImages);
			}
		}
	}
}
