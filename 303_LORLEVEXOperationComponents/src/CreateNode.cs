/*
 * Opens a communication connection and builds an online node into
 * WorkflowConfiguration.ConfiguredNode, unless a node is already configured. The connection and
 * path come from the browse info stored in WorkflowInfo by GetPath or GetPathEmbedded, so one of
 * those steps must run first. Once a node exists and its connection is online, every device
 * configuration implementing IOfflineOnlyPushToOnline calls PushToOnline. GetProgressRatio gives
 * the step a weight of 25, or 0 when a node is already configured or when skipping a previous
 * connection is off and the base node has saved connection data.
 */
using LORLEVEX.Comm;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;

namespace LORLEVEX.OperationComponents
{
   public class CreateNode : Workflow
   {
      #region Private Fields

      /// <summary>
      /// Taken from the browse info in GetData; stays null on a first run when no browse info was
      /// stored.
      /// </summary>
      private CommConnection m_commConnection;

      private string m_connectionPath;

      #endregion Private Fields

      #region Public Methods

      /// <summary>
      /// The returned weight sets this step's share of the workflow's overall progress.
      /// </summary>
      public override uint GetProgressRatio()
      {
         /// If we already have a connected node in the configuration,
         /// don't create a connection and don't add to the progress ratio
         if( WorkflowConfiguration.ConfiguredNode.IsNotNull() )
         {
            return 0;
         }
         /// If this is not a PullFromDevice and we have a connected node,
         /// don't attempt to connect on new connection, don't add to the progress ratio
         else if( !WorkflowConfiguration.WorkflowInfo.GetSkipTryCreateFromPreviousConnection() &&
                  WorkflowConfiguration.BaseNode.SavedConnection.Data.Value != null )
         {
            return 0;
         }

         return 25;
      }

      public override void Run( TaskToken token )
      {
         token.Progress.Report( OperationComponents.Properties.Resources.Subroutine_Create_Node );
         DoWork( token );
      }

      /// <summary>
      /// When a node is already configured, creation is skipped and only the online check and push
      /// below run on the existing node.
      /// </summary>
      protected void DoWork( TaskToken token )
      {
         /// If we already have a connected node in the configuration, don't create a connection.
         if( WorkflowConfiguration.ConfiguredNode.IsNull() )
         {
            GetData();

            // Both values are required. Any connection object already obtained is disposed before
            // the step fails, because it will never be opened.
            if( m_commConnection == null || m_connectionPath == null )
            {
               m_commConnection?.Dispose();
               throw new Exception( "Cannot create node with no path information" );
            }

            // The connection is opened before CreateOnlineNode hands it to CommNodeCreator.
            m_commConnection.Open( m_connectionPath );
            WorkflowConfiguration.ConfiguredNode = CreateOnlineNode( token );
         }

         // Checked for both a newly created node and a node that was already configured.
         if( WorkflowConfiguration.ConfiguredNode.Connection.IsOnline() )
         { 
            //Call only if online connection established
            WorkflowConfiguration.DeviceConfiguration.GetAllDeviceConfiguration<IOfflineOnlyPushToOnline>().ForEach(a => a.PushToOnline());
         }

         token.Progress.Report( 1, OperationComponents.Properties.Resources.Subroutine_Create_Node );
      }

      #endregion Public Methods

      #region Private Methods

      /// <summary>
      /// Creates the node with an empty Guid and the base node's InitCallback, or a no-op callback
      /// when there is no base node. When the base node is a TempNode the node is returned without
      /// a compatibility check. Otherwise, if the two nodes are incompatible, an error result goes
      /// to token.ThrowIfEnding.
      /// </summary>
      private INode CreateOnlineNode( TaskToken token )
      {
         CommNodeCreator nodeCreator = new CommNodeCreator();
         Action<INode> initCallback = WorkflowConfiguration.BaseNode?.InitCallback ?? (_ => { });
         INode onlineNode = nodeCreator.CreateNode( token, m_commConnection, Guid.Empty, initCallback );

         if( WorkflowConfiguration.BaseNode is TempNode )
         {
            return onlineNode;
         }

         if( !onlineNode.AreNodesCompatible( WorkflowConfiguration.BaseNode ) )
         {
            token.ThrowIfEnding( new Result( "Nodes are not compatible. There is no useful information between these two devices",
                 OperationComponents.Properties.Resources.Error,
                 OperationComponents.Properties.Resources.Subroutine_CreateNode_IncompatitbleDevices ) );
         }

         return onlineNode;
      }

      /// <summary>
      /// Copies the connection and path only when browse info exists. Otherwise the fields keep
      /// their values, which are null on a first run, and DoWork then throws.
      /// </summary>
      private void GetData()
      {
         CreateNodeInfo createNodeInfo = WorkflowConfiguration.WorkflowInfo.GetBrowseNodeInfo();
         if( createNodeInfo != null )
         {
            m_commConnection = createNodeInfo.Connection;
            m_connectionPath = createNodeInfo.ConnectionPath;
         }
      }

      #endregion Private Methods
   }
}
