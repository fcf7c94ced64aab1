/*
 * Creates the device type item for a DSI node, filled before it is returned, and files it under
 * IDeviceType; a source that is not an IDsiNode makes the cast throw.
 */
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using System;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
	public class DsiPresentationBuilder_DeviceType : IRepositoryItemBuilder
	{
		public IRepositoryItem Create(object source)
		{
			var model = new DsiPresentationModel_DeviceType((IDsiNode)source);
			model.RetrieveFromSourceObject();
			
			return model;
		}
		public Type GetInterfaceItemType
		{
			get
			{
				return typeof (IDeviceType);
			}
		}
	}
}
