/*
 * Downloads to the connected device through the IDownloadData device configuration. The step
 * requires a configured node. When the IDownloadDifferences configuration reports differences, it
 * first waits on the user with a difference view. It then keeps prompting until the drive is no
 * longer running, and only after that starts the download. Initialize replaces the configuration's
 * cancel info with one built from false and the danger cancel message.
 */
using LORLEVEX.Framework.API.Contracts;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Xml;

namespace LORLEVEX.OperationComponents
{
   public class Download : Workflow
   {
      #region Private Fields

      private INode m_offlineNode;

      private INode m_onlineNode;

      #endregion Private Fields

      #region Public Methods

      /// <summary>
      /// Fixed weight of 50 in the workflow's overall progress.
      /// </summary>
      public override uint GetProgressRatio()
      {
         return 50;
      }

      public override void Initialize( IWorkflowConfiguration configurationInfo, XmlNode xmlNode )
      {
         base.Initialize( configurationInfo, xmlNode );
         configurationInfo.CancelInfo = new CancelInformation( false, OperationComponents.Properties.Resources.Cancel_Message_Danger );
      }

      public override void Run( TaskToken token )
      {
         token.Progress.Report( OperationComponents.Properties.Resources.Downloading );
         GetData();

         List<IDownloadDifference> differences = WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<IDownloadDifferences>().GetDownloadDifferences();
         if( !differences.IsNullOrEmpty() )
         {
            // The user answers the difference view before the drive check and the download.
            token.AwaitUserInput( new DownloadDifferenceViewModel( differences ) );
         }

         CheckDriveRunning( token );
         WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<IDownloadData>().DownloadNode( token );

         token.MessageButtonOptions = MessageInputButtonData.GetRetryIgnoreCancel();
         // The node references are dropped once the download returns, so the step holds no node
         // between runs.
         m_offlineNode = null;
         m_onlineNode = null;
         token.Progress.Report( 100 );
      }

      #endregion Public Methods

      #region Private Methods

      /// <summary>
      /// Checks that the drive is not running, if it is, requests the user to stop it
      /// </summary>
      /// <param name="token">The task token.</param>
      private void CheckDriveRunning( TaskToken token )
      {
         DriveRunningDialog( token, WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<IDevice>() );
      }

      /// <summary>
      /// Repeats the Retry prompt for as long as IsRunning reads true. Each pass waits on user
      /// input before IsRunning is checked again.
      /// </summary>
      private void DriveRunningDialog( TaskToken token, IDevice drive )
      {
         while( drive.IsRunning )
         {
            token.AwaitUserInput( new FinishedMessageUserInput(
                OperationComponents.Properties.Resources.DriveRunning_Error,
                UserInput.Restart,
                OperationComponents.Properties.Resources.Button_Retry ) );
         }
      }

      /// <summary>
      /// Fails the step when no configured node exists; both nodes are then copied from the
      /// configuration.
      /// </summary>
      private void GetData()
      {
         if( WorkflowConfiguration.ConfiguredNode == null )
         {
            throw new Exception( "Cannot download - no online node" );
         }

         m_onlineNode = WorkflowConfiguration.ConfiguredNode;
         m_offlineNode = WorkflowConfiguration.BaseNode;
      }

      #endregion Private Methods
   }
}
