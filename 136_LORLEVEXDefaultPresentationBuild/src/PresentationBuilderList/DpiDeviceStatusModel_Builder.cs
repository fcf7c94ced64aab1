/*
 * Tells the repository how to build a device status model from a DPI node, filed under
 * IDeviceStatusModel; a source that is not an IDpiNode makes the cast throw InvalidCastException.
 */
using LORLEVEX.DefaultPresentationBuilders.DpiNode;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.PresentationModels.Repository;
using System;


namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
	public class DpiDeviceStatusModel_Builder: IRepositoryItemBuilder
	{
		public IRepositoryItem Create(object source)
		{
			return new DpiDeviceStatusModel((IDpiNode)source);
		}

		public Type GetInterfaceItemType
		{
			get { return typeof(IDeviceStatusModel); }
		}
	}
}
