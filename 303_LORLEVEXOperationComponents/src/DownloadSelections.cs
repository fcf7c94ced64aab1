/*
 * Downloads only the port differences listed in the merge data, using the merge data's cloned
 * node, through the IMergeDifferenceData device configuration. It then power-cycles the affected
 * ports when selected differences need it, and calls ThrowRetry on the token afterwards. Both a
 * configured node and a base node are required.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.OperationComponents
{
   public class DownloadSelections : Workflow
   {
      #region Private Fields

      private INode m_offlineNode;

      private INode m_onlineNode;

      private INode m_clonedNode;

      #endregion Private Fields

      #region Public Methods

      public override uint GetProgressRatio()
      {
         return 30;
      }

      public override void Run( TaskToken token )
      {
         token.Progress.Report( OperationComponents.Properties.Resources.Downloading );
         GetData();

         // The null-conditional makes differences null when there is no merge info, and the
         // download is then skipped.
         List<IPortDifference> differences = WorkflowConfiguration.WorkflowInfo.GetMergeDataInfo()?.PortDifferences;
         if( !differences.IsNullOrEmpty() )
         {
            WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<IMergeDifferenceData>().DownloadDifferences( token, differences, m_clonedNode );
            PowerCycleRequiredDevices( token, differences );         
         }
         
         m_clonedNode = null;
         token.Progress.Report( 1 );
      }

      #endregion Public Methods

      #region Private Methods

      private void PowerCycleRequiredDevices( TaskToken token, List<IPortDifference> differences )
      {
         //Gets the ports with differences require power cycle and selected in the ProjectToDevice Screen.
         IEnumerable<byte> modifiedPorts = differences.Where( d => d.DifferenceSelections.Any( ds => ds.DifferenceRequiresPowerCycle && !ds.IsEqual && ds.ProjectSelected ) ).Select( d => d.Port ).Distinct().ToList();
         if( !modifiedPorts.Any() ) return;

         (m_onlineNode as IStdDriveNode).PrimaryModule.DeviceInfo.PowerCycle.PowerCycleMultiplePorts( token, modifiedPorts );
         // Reached only when at least one port was power cycled.
         token.ThrowRetry();
      }

      /// <summary>
      /// Reads the cloned node first, which is null without merge info, then requires both nodes.
      /// </summary>
      private void GetData()
      {
         m_clonedNode = WorkflowConfiguration.WorkflowInfo.GetMergeDataInfo()?.ClonedNode;
         if( WorkflowConfiguration.ConfiguredNode == null || WorkflowConfiguration.BaseNode == null )
         {
            throw new Exception( "Cannot download section - need both configured and base node" );
         }

         m_onlineNode = WorkflowConfiguration.ConfiguredNode;
         m_offlineNode = WorkflowConfiguration.BaseNode;
      }

      #endregion Private Methods
   }
}
