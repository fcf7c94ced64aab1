/*
 * Factory contract that builds the live readers and writers behind node data. It gives readers for
 * port management and status feedback, a TimeSpan writer for control, a command reference writer
 * and a generic send adapter.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Node;

namespace LORLEVEX.Model.DSI.Node
{
    public interface INodeDpiLiveAdapterFactory
    {
        IReadable GetPortManagementRead(IDsiPortManagement portManagement);

        IReadable GetStatusFeedbackRead(IDsiStatusFeedback statusFeedback);

        IWritable<TimeSpan> GetControlAdapter(IStdDriveControl control);
        IWritable<NodeCommandReference> GetCommandReferenceWriter(IDsiCommandReferenceValue owner);

        ISendDpiGenericAdapter GetSendGenericAdapter(IDsiNode owner);
    }
}
