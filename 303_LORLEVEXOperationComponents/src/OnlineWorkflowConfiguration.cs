/*
 * Workflow configuration that also keeps an OnlineNode, set once in the constructor alongside the
 * base and configured nodes.
 */
using LORLEVEX.Model.Core;

namespace LORLEVEX.OperationComponents
{
   public class OnlineWorkflowConfiguration : WorkflowConfiguration
   {
      #region Public Constructors

      public OnlineWorkflowConfiguration( INode baseNode, INode configuredNode, INode onlineNode )
          :base(baseNode, configuredNode)
      {
         OnlineNode = onlineNode;
      }

      #endregion Public Constructors

      public INode OnlineNode { get; }
   }
}
