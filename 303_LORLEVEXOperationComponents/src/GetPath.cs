/*
 * Asks the application-selected comm browser for a connection path. It then stores a new comm
 * object together with that path as the browse info that CreateNode reads. Each response's result
 * passes through ThrowIfEnding before its data is used.
 */
using LORLEVEX.Comm;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.OperationComponents
{
   public class GetPath : Workflow
   {
      #region Public Methods

      public override uint GetProgressRatio()
      {
         return 1;
      }

      public override void Run( TaskToken token )
      {
         token.Progress.Report( OperationComponents.Properties.Resources.Subroutine_GetPath );
         Response<CommBrowser> commBrowser = CommBrowser.RetrieveApplicationSelectedBrowser();

         token.ThrowIfEnding( commBrowser.Result );
         // Browse is called with a null first argument and a null token.
         Response<String> path = commBrowser.Data.Browse( null, (TaskToken)null );

         token.ThrowIfEnding( path.Result );
         WorkflowConfiguration.WorkflowInfo.SetBrowseNodeInfo( new CreateNodeInfo( commBrowser.Data.CreateComm(), path.Data ) );

         token.Progress.Report( 1 );
      }

      #endregion Public Methods
   }
}
