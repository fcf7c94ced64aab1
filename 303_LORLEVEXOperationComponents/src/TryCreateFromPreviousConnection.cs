/*
 * Tries to recreate the configured node from the base node's saved connection. GetProgressRatio
 * gives weight only when an attempt will actually happen. DoWork keeps retrying until a node is
 * assigned, and is protected so a subclass can reuse it with different progress text.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.OperationComponents
{
    public class TryCreateFromPreviousConnection : Workflow
    {
        public override uint GetProgressRatio()
        {
            // A node that already exists needs no work, so the step takes no share of progress.
            if (WorkflowConfiguration.ConfiguredNode.IsNotNull())
            {
                return 0;
            }

            if (WorkflowConfiguration.WorkflowInfo.GetSkipTryCreateFromPreviousConnection())
            {
                return 0;
            }
            
            if (WorkflowConfiguration.BaseNode.SavedConnection.Data.Value == null)
            {
                return 0;
            }

            // There is no configured node, skipping is off, and a saved connection exists, so the
            // step takes a weight of 15.
            return 15;
        }

        public override void Run(TaskToken token)
        {
            token.Progress.Report(Resources.Subroutine_TryCreateFromPreviousConnection);
            DoWork(token);
        }

        protected void DoWork(TaskToken token)
        {
            // The skip flag is true whenever its key is present in the ValueSet.
            if (WorkflowConfiguration.WorkflowInfo.GetSkipTryCreateFromPreviousConnection())
            {
                return;
            }

            if (WorkflowConfiguration.BaseNode.SavedConnection.Data.Value != null)
            {
                // Giving the user multiple chances to reset the connection
                while (WorkflowConfiguration.ConfiguredNode.IsNull())
                {
                    try
                    {
                        INode configuredNode = TryCreateFromPreviousConnectionPath(token);
                        // A null result leaves ConfiguredNode null, so the loop attempts the
                        // connection again.
                        if (configuredNode.IsNotNull())
                        {
                            WorkflowConfiguration.ConfiguredNode = configuredNode;
                            token.Progress.Report(1, Resources.Subroutine_TryCreateFromPreviousConnection);
                        }
                    }
                    catch (Exception ex)
                    {                        
                        // Only cancellation escapes. Every other exception is swallowed and the
                        // attempt repeats, so the loop ends only on success or cancellation.
                        if (ex is OperationCanceledException)
                        {
                            throw;
                        }
                    }
                }                
            }
        }

        private INode TryCreateFromPreviousConnectionPath(TaskToken token)
        {
            INode baseNode = WorkflowConfiguration.BaseNode;
            // Creates the node from the saved connection, passing the base node's InitCallback.
            return baseNode.SavedConnection.Data.Value.CreateNode(token, baseNode.InitCallback);
        }
    }
}
