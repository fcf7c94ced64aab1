namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast
{
  using System.Collections.Generic;

  using ActiproSoftware.Text.Parsing;

  using ZalveLia.Acf.Control.Imperative;

  /// <summary>
  /// <para> This is the AST created for a collection of the logic contained in brackets.
  ///  For example: {x+y+z}. This group includes all the logic between the open and closed brackets.  ==&gt;
  /// ", x, +, y, +, z" is the collection of arguments</para>
  /// </summary>
  public class CollectionAstNode : InstructionAstNode, ICollectionAstNode
  {
    #region Fields

    /// <summary>
    /// Created lazily by Members; stays null until then.
    /// </summary>
    protected IList<InstructionAstNode> MembersValue;

    #endregion Fields

    #region Public Properties

    /// <summary>
    /// Gets a list of current members.
    /// </summary>
    public IList<InstructionAstNode> Members
    {
      // Reading Members creates the list, while HasMembers only checks it, so HasMembers never
      // allocates.
      get { return this.MembersValue ?? (this.MembersValue = new List<InstructionAstNode>()); }
    }

    /// <summary>
    /// Gets a value indicating whether this instance has members.
    /// </summary>
    public bool HasMembers
    {
      get { return this.MembersValue != null && this.MembersValue.Count > 0; }
    }

    public IAcfExpression CollectionNodePart
    {
      get
      {
        return this.Part;
      }
    }

    /// <summary>
    /// Add astNode and index to insert astNode.
    /// </summary>
    /// <param name="astNode">Ast node.</param>
    /// <param name="index">The index at which the astNode should be inserted.</param>
    public void AddMemberAt(InstructionAstNode astNode, int index)
    {
      // Insert creates the list through Members when it does not exist yet.
      this.Members.Insert(index, astNode);
    }

    /// <summary>
    /// Remove the ast node in member.
    /// </summary>
    /// <param name="astNode">Ast node to remove.</param>
    public void RemoveMember(InstructionAstNode astNode)
    {
      if (this.MembersValue != null)
      {
        this.MembersValue.Remove(astNode);
      }
    }

    #endregion Public Properties

    #region Protected Methods

    /// <summary>
    /// Gets the enumerator for children.
    /// </summary>
    /// <returns>
    /// An enumerator to be used to enumerate the child nodes of this node.
    /// </returns>
    protected override IEnumerator<IAstNode> GetChildrenEnumerator()
    {
      // Base children come first, then members in list order, skipping null entries.
      IEnumerator<IAstNode> baseEnumerator = base.GetChildrenEnumerator();
      if (baseEnumerator != null)
      {
        while (baseEnumerator.MoveNext())
        {
          yield return baseEnumerator.Current;
        }
      }

      if (this.MembersValue != null)
      {
        foreach (IAstNode member in this.MembersValue)
        {
          if (member != null)
          {
            yield return member;
          }
        }
      }
    }

    #endregion Protected Methods
  }
}
