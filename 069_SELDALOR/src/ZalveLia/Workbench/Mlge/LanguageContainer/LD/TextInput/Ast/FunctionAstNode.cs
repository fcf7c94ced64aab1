namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast
{
  using System.Collections.Generic;
  using System.Linq;
  using System.Text;
  using System.Xml;

  using ActiproSoftware.Text.Parsing;

  /// <summary>
  /// <para> This is the AST created for a function call; its members are the parameter nodes.</para>
  /// </summary>
  public class FunctionAstNode : InstructionAstNode
  {
    #region Fields

    private IList<VariableAstNode> membersValue;

    private IList<string> parametersValue;

    #endregion Fields

    #region Public Properties

    /// <summary>
    /// Gets the Ast Node ID.
    /// </summary>
    public override int Id
    {
      get { return 5004; }
    }

    /// <summary>
    /// Gets the join parameters value.
    /// </summary>
    public string ParametersJoinValue
    {
      // Joins child values with ", ", for example children A and B give "A, B"; no children give
      // an empty string.
      get
      {
        var parameterValues = new StringBuilder();
        foreach (IAstNode childNode in this.Children)
        {
          parameterValues.Append(childNode.Value);
          parameterValues.Append(", ");
        }

        if (this.Children.Count > 0)
        {
          // Drops the trailing separator appended after the last child.
          parameterValues.Remove(parameterValues.Length - 2, 2);
        }

        return parameterValues.ToString();
      }
    }

    /// <summary>
    /// Generates the parameter nodes.
    /// </summary>
    /// <param name="doc">The document.</param>
    /// <returns>parameter nodes</returns>
    public List<XmlNode> GenerateParameterNodes(XmlDocument doc)
    {
      // Produces one parameter element per child in child order; the nodes are created but not
      // appended to the document.
      var parameterNodeCollection = new List<XmlNode>();
      foreach (IAstNode childNode in this.Children)
      {
        XmlNode parameterNode = doc.CreateNode(XmlNodeType.Element, "parameter", string.Empty);
        parameterNode.InnerText = childNode.Value;

        parameterNodeCollection.Add(parameterNode);
      }

      return parameterNodeCollection;
    }

    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    /// <value>The value.</value>
    public override string Value
    {
      // Value reads back the Name, so a value set through this property is not returned by the
      // getter; FindFunctionNode matches on this.
      get { return this.Name; }
      set { base.Value = value; }
    }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>The name.</value>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the parameter values.
    /// </summary>
    /// <value>The parameters.</value>
    public IList<string> Parameters
    {
      get
      {
        return this.parametersValue ?? (this.parametersValue = new List<string>());
      }

      set
      {
        this.parametersValue = value;
      }
    }

    /// <summary>
    /// Parameter nodes in call order; their count gives the number of arguments already written.
    /// </summary>
    public IList<VariableAstNode> Members
    {
      get
      {
        return this.membersValue ?? (this.membersValue = new List<VariableAstNode>());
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
      // Base children come first, then non-null parameter members.
      IEnumerator<IAstNode> baseEnumerator = base.GetChildrenEnumerator();
      if (baseEnumerator != null)
      {
        while (baseEnumerator.MoveNext())
        {
          yield return baseEnumerator.Current;
        }
      }

      if (this.membersValue != null)
      {
        foreach (IAstNode member in this.membersValue)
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
