/*
 * Disposes the configured node and removes it from the configuration, failing first when there is
 * no configuration or no node.
 */
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.OperationComponents
{
   public class DisconnectNode : Workflow
   {
      #region Public Methods

      public override uint GetProgressRatio()
      {
         return 1;
      }

      public override void Run( TaskToken token )
      {
         token.Progress.Report( OperationComponents.Properties.Resources.Subroutine_DisconnectingDevice );
         GetData();
         // The node is disposed before the reference is cleared, so a later
         // GenericWorkflow.WorkflowCompleted finds no node to dispose.
         WorkflowConfiguration.ConfiguredNode.Dispose();
         WorkflowConfiguration.ConfiguredNode = null;
      }

      private void GetData()
      {
         if( WorkflowConfiguration?.ConfiguredNode == null )
         {
            throw new Exception( "Cannot disconnect node - no workflow or no online node" );
         }
      }

      #endregion Public Methods
   }
}
