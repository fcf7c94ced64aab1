/*
 * Builds a StdDriveControlBarModel for an IStdDriveNode source under the IControlBarModel
 * interface. The cast throws if the source is not an IStdDriveNode.
 */
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;
using System;

namespace LORLEVEX.DefaultPresentationBuilders
{
    public class StdDriveControlBarBuilder : IRepositoryItemBuilder
    {
        public Type GetInterfaceItemType
        {
            get { return typeof(IControlBarModel); }
        }

        public IRepositoryItem Create(object source)
        {
            return new StdDriveControlBarModel((IStdDriveNode)source);
        }
    }
}
