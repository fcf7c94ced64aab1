/*
 * Like GetPath, except the browser is shown as a view model that the user answers through the task
 * token. The lookup is skipped when a node is already configured, the same condition under which
 * CreateNode skips creation. The path is read from the view model after AwaitUserInput returns.
 */
using LORLEVEX.Comm;
using LORLEVEX.Framework.API.Contracts;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.OperationComponents
{
   public class GetPathEmbedded : Workflow
   {
      #region Public Methods

      public override uint GetProgressRatio()
      {
         return 1;
      }

      public override void Run( TaskToken token )
      {
         if( WorkflowConfiguration.ConfiguredNode.IsNull() )
         {
            token.Progress.Report( OperationComponents.Properties.Resources.Subroutine_GetPath );
            Response<CommBrowser> commBrowser = CommBrowser.RetrieveApplicationSelectedBrowser();

            token.ThrowIfEnding( commBrowser.Result );
            CommBrowserViewModel commBrowserViewModel = new CommBrowserViewModel( commBrowser.Data );

            token.AwaitUserInput( commBrowserViewModel );

            WorkflowConfiguration.WorkflowInfo.SetBrowseNodeInfo( new CreateNodeInfo( commBrowser.Data.CreateComm(), commBrowserViewModel.ConnectionPath ) );
         }

         // Reported whether or not the lookup ran.
         token.Progress.Report( 1 );
      }

      #endregion Public Methods
   }
}
