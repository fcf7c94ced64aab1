namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast
{
  using ActiproSoftware.Text.Parsing.Implementation;

  using ZalveLia.Acf.Control.Imperative;

  /// <summary>
  /// <para> This the AST created for arguments or instructions to be placed in a collection of arguments
  /// i.e. expression = {x + y + z}, x, y, z, plus(+) are the arguments or instructions that are considered arguments
  /// (in the typical definition of code) to be placed within the collection node as defined by the brackets: '{', '}'
  /// </para>
  /// </summary>
  public abstract class InstructionAstNode : AstNodeBase
  {
    #region Fields

    /// <summary>
    /// Expression object tied to this node, exposed by collection nodes as CollectionNodePart; it
    /// may be null.
    /// </summary>
    public IAcfExpression Part;

    #endregion Fields

    #region Public Properties

    /// <summary>
    /// Gets the Ast Node ID.
    /// </summary>
    public override int Id
    {
      get { return 5003; }
    }

    #endregion Public Properties
  }
}
