/*
 * Reports IAddressPageModel as the interface it builds and creates an AddressPageModel from a
 * node.
 */
using LORLEVEX.PresentationModels.Repository;
using System;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.StdDrive.Node;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
    public class AddressPageModel_Builder : IRepositoryItemBuilder
    {
        public Type GetInterfaceItemType
        {
            get
            {
                return typeof(IAddressPageModel);
            }
        }

        public IRepositoryItem Create(object source)
        {
            // A source that isn't an IStdDriveNode arrives as null, and the constructor's first
            // use of the node throws.
            return new AddressPageModel(source as IStdDriveNode);
        }
    }
}
