namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast
{
  /// <summary>
  /// <para> This is the AST created for branch logic.
  /// <br>For example: {x+y+z}. This group includes all the logic between the open and closed brackets.  ==&gt;
  /// ", x, +, y, +, z" is the collection of arguments AST nodes.</br></para>
  /// </summary>
  public class BranchAstNode : CollectionAstNode
  {
    #region Public Properties

    /// <summary>
    /// Node id distinguishing branch nodes; the ids 5003 to 5005 are unique across these AST node
    /// types.
    /// </summary>
    public override int Id
    {
      get { return 5005; }
    }

    #endregion Public Properties
  }
}
