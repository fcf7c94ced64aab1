using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Globalization;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
  /// <summary>
  /// Tree node for the programs folder; it has no property object, so the property window stays
  /// blank.
  /// </summary>
  public class NodePrograms : AcfTreeNode
  {
    #region IAcfTreeNode

    public override string Caption
    {
      get { return Globalization.Vsx.SolutionExplorerNodeCaptionPrograms; }
    }

    public override string UniqueId
    {
      // The type name serves as the node id, so renaming the class changes the id of every
      // programs node.
      get { return typeof (NodePrograms).Name; }
    }

    public override object GetPropertyObject()
    {
      //A null returned object will lead the property window associated with that node to blank
      return null;
    }

    #endregion
  }
}
