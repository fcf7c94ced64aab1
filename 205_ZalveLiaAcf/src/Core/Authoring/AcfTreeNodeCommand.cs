/*
 * Passes a tree node's command status queries and invocations to the subscribed handlers; with no
 * subscribers, a query leaves status and text unchanged and an invoke does nothing.
 */
#pragma warning disable 1591
namespace ZalveLia.Acf.Core.Authoring
{
  public class AcfTreeNodeCommand : IAcfTreeNodeCommand
  {
    #region IAcfTreeNodeCommand Members

    public event TreeNodeCommandQueryHandler Query;

    public event TreeNodeCommandInvokeHandler Invoke;

    public void QueryCommand(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
    {
      if (Query != null)
        Query.Invoke(node, ref status, ref text);
    }

    public void InvokeCommand(IAcfTreeNode node)
    {
      if (Invoke != null)
        Invoke.Invoke(node);
    }

    #endregion
  }
}
