/*
 * Creates the device information model for a standard drive node; a source of another type reaches
 * the model constructor as null.
 */
using LORLEVEX.PresentationModels.Repository;
using System;
using LORLEVEX.Model.StdDrive.Node;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
	public class PresentationBuilder_DeviceInfo : IRepositoryItemBuilder
	{
		public Type GetInterfaceItemType
		{
			get { return typeof (DrivePresentationModels.PresentationModels.IDeviceInfoModel); }
		}

		public IRepositoryItem Create(Object source)
		{
			return new PresentationModel_DeviceInfo(source as IStdDriveNode);
		}
	}
}
