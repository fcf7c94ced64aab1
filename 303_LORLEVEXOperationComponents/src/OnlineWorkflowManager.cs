/*
 * Workflow manager that assigns Configuration an OnlineWorkflowConfiguration built from the same
 * base and configured nodes plus the extra online node.
 */
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.Model.Core;

namespace LORLEVEX.OperationComponents
{
   public class OnlineWorkflowManager : WorkflowManager
   {
      #region Public Constructors

      public OnlineWorkflowManager(UDCFramework framework, INode baseNode, INode configuredNode, INode onlineNode)
          : base( framework, baseNode, configuredNode )
      {
         Configuration = new OnlineWorkflowConfiguration(baseNode, configuredNode, onlineNode);
      }

      #endregion Public Constructors
   }
}
