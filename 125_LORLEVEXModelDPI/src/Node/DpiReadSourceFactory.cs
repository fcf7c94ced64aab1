/*
 * Supplies the DPI versions of the readers and writers behind IReadSourceFactory. Each method
 * wraps its argument in the matching adapter, and the PCCC adapters get the connection from that
 * argument's Manager.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities.Message;
using System;

namespace LORLEVEX.Model.DPI.Node
{
   internal class DpiReadSourceFactory : IReadSourceFactory
   {
      public IWritable<FullPortArrangement> GetPortManagementReaderWriter(IDpiPortManagement portManagement)
      {
         return new PortManagementDpiReadSource(portManagement);
      }

      public IReadable GetStatusFeedbackRead(IDpiStatusFeedbackValue statusFeedback)
      {
         return new StatusFeedbackPcccAdapter(statusFeedback, statusFeedback.Manager.Connection);
      }

      public IWritable<TimeSpan> GetControlAdapter(IStdDriveControl control)
      {
         return new ControlTimeoutPcccAdapter(control, control.Manager.Connection);
      }

      public IWritable<CommandReference> GetCommandReferenceWriter(IDpiCommandReferenceValue owner)
      {
         return new CommandReferencePcccAdapter(owner, owner.Manager.Connection);
      }

      public ISendDpiGenericAdapter GetSendGenericAdapter(IDpiNode owner)
      {
         // This adapter is built from the node alone, without a connection argument.
         return new DpiSendGenericAdapter(owner);
      }
   }
}
