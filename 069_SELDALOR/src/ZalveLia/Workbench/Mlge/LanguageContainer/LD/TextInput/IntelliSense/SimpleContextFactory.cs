/*
 * Builds a SimpleContext for a caret position in a ladder text document, for use by the
 * IntelliPrompt providers. CreateContext points the shared ParseDataOperator at the editor
 * document. UpdateFromSnapshotText then checks that the document has LL parse data and takes one
 * of two paths. One walks tokens backward from the caret to find the enclosing function reference
 * and the argument index, for parameter info. The other reads forward to see whether the caret
 * sits on a function reference, for quick info. Both paths find the matching FunctionAstNode by
 * searching the rung AST at the caret's line for a function node with the same text and start
 * offset.
 */
namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.IntelliSense
{
  using ActiproSoftware.Text;
  using ActiproSoftware.Text.Lexing;
  using ActiproSoftware.Text.Parsing;
  using ActiproSoftware.Text.Parsing.LLParser;

  using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;

  using SELDALOR.TextBaseLadderEditor;

  public class SimpleContextFactory
  {
    /// <summary>
    /// This field is static, so every factory instance shares one operator. CreateContext assigns
    /// its Document before each use, and OperateParseData works on whichever document was assigned
    /// last.
    /// </summary>
    private static readonly ParseDataOperator ParseDataOperator = new ParseDataOperator();

    /// <summary>
    /// Update context by snapshot text
    /// </summary>
    /// <param name="context">Context</param>
    private static void UpdateFromSnapshotText(SimpleContext context, bool includeArgumentInfo)
    {
      TextSnapshotOffset snapshotOffset = context.SnapshotOffset;
      var document = snapshotOffset.Snapshot.Document as ICodeDocument;

      // Without a code document or LL parse data, the context keeps only what its constructor set,
      // and no caret range is assigned.
      if (document == null)
      {
        return;
      }

      var parseData = document.ParseData as ILLParseData;
      if (parseData == null)
      {
        return;
      }

      ParseDataOperator.OperateParseData();

      // This is an empty range at the caret. The quick-info path replaces it with the function
      // token's range when it finds a function call.
      context.InitializationSnapshotRange = new TextSnapshotRange(snapshotOffset);

      // Only a context still of type Default (a plain word) is refined further; any other type returns with just
      // the caret range.
      if (context.Type != SimpleContextType.Default)
      {
        return;
      }

      if (includeArgumentInfo)
      {
        UpdateContextWithArgumentInfo(context, snapshotOffset);
      }
      else
      {
        UpdateContextWithoutArgumentInfo(context, snapshotOffset, parseData);
      }
    }

    /// <summary>
    /// Walks tokens backward from the caret until it reaches a function reference, a line
    /// terminator, a comment or a rung end. Each identifier that starts before the caret raises
    /// ArgumentIndex: the first sets it to 0 and each later one adds 1. Example: for FUNC a b with
    /// the caret after b, b gives 0, a gives 1, and FUNC stops the walk with ArgumentIndex 1 and
    /// CurrentFunction set. Stopping at any other end token leaves CurrentFunction unassigned.
    /// </summary>
    private static void UpdateContextWithArgumentInfo(
        SimpleContext context, TextSnapshotOffset snapshotOffset)
    {

      ITextSnapshotReader reader = snapshotOffset.Snapshot.GetReader(snapshotOffset.Offset);
      if (reader == null)
      {
        return;
      }

      reader.Offset = snapshotOffset.Offset;
      int initOffset = reader.Offset;

      IToken previousToken = reader.Token;
      while (previousToken != null)
      {
        // The 500-character cutoff applies only while no identifier has been counted. Once
        // ArgumentIndex is set, the walk continues until it meets a stopping token.
        if (context.ArgumentIndex == null && initOffset - reader.Offset > 500)
        {
          // No need to progress too far back, past any statement start token
          return;
        }

        switch (previousToken.Id)
        {
          // Chain and assignment tokens neither count as arguments nor stop the walk.
          case (int)LineLadderConstants.ToEdgeChain:
          case (int)LineLadderConstants.ToStepChain:
          case (int)LineLadderConstants.ToActionChain:
          case (int)LineLadderConstants.AssigningVariable:
          case (int)LineLadderConstants.AssigningVariable2:
            {
              break;
            }

          case (int)LineLadderConstants.Identifier:
            {
              // data identifier before the caret?
              if (previousToken.StartOffset < initOffset)
              {
                if (context.ArgumentIndex != null)
                {
                  // Increment the previous argument index
                  context.ArgumentIndex++;
                }
                else
                {
                  context.ArgumentIndex = 0;
                }
              }

              break;
            }

          // Skips backward to the nearest OpenParenthesis, so identifiers inside the parentheses
          // are not counted as arguments. The outer loop's next read then steps past the open
          // parenthesis itself.
          case (int)LineLadderConstants.CloseParenthesis:
            {
              // Adjust the bracket balance
              previousToken = reader.ReadTokenReverse();
              while (previousToken != null)
              {
                if (previousToken.Id == (int)LineLadderConstants.OpenParenthesis)
                {
                  break;
                }

                previousToken = reader.ReadTokenReverse();
              }

              break;
            }

          case (int)LineLadderConstants.FunctionReference:
            {
              // The walk never crosses a line terminator, so this token lies on the caret's line,
              // which is the line FindFunctionNode uses to pick the rung.
              context.CurrentFunction = FindFunctionNode(snapshotOffset, previousToken);
              // The parameter tip is later anchored at the end of the function name token.
              context.ArgumentListSnapshotOffset = new TextSnapshotOffset(reader.Snapshot, previousToken.EndOffset);
              if (context.ArgumentIndex == null)
              {
                context.ArgumentIndex = 0;
              }

              return;
            }

          case (int)Tokens.LineTerminator:
          case (int)Tokens.BlockComment:
          case (int)Tokens.LineComment:
          case (int)LineLadderConstants.RungEnd:
            {
              return;
            }
        }

        previousToken = reader.ReadTokenReverse();
      }
    }

    /// <summary>
    /// Succeeds only when the token at the caret is a function reference and the next non-null
    /// token is an identifier. In that case it marks the context as a FunctionCall whose range is
    /// the function token. Any other token ends the search without changing the context.
    /// </summary>
    private static void UpdateContextWithoutArgumentInfo(
        SimpleContext context, TextSnapshotOffset snapshotOffset, ILLParseData parseData)
    {

      ITextSnapshotReader reader = snapshotOffset.Snapshot.GetReader(snapshotOffset.Offset);
      if (reader == null)
      {
        return;
      }

      IToken token = reader.ReadToken();
      var listAstNode = parseData.Ast as RungListAstNode;

      if (listAstNode == null || listAstNode.HasMembers == false)
      {
        return;
      }

      if (token != null && token.Id == (int)LineLadderConstants.FunctionReference)
      {
        var tokenSnapshotRange = new TextSnapshotRange(reader.Snapshot, token.TextRange);
        TextPosition textPosition = reader.Snapshot.OffsetToPosition(snapshotOffset.Offset);

        token = reader.ReadToken();
        do
        {
          if (token != null)
          {
            switch (token.Id)
            {
              case (int)LineLadderConstants.Identifier:
                {
                  // Rung list members are looked up by the caret's line number.
                  if (textPosition.Line >= listAstNode.Members.Count)
                  {
                    // List is modified while still parsing
                    return;
                  }

                  // Matches on the function token's text and start offset, not only on the name,
                  // so two calls of the same function on one line stay distinct.
                  FunctionAstNode function = FindFunctionNode(listAstNode.Members[textPosition.Line], tokenSnapshotRange);
                  if (function != null)
                  {
                    context.Type = SimpleContextType.FunctionCall;
                    context.InitializationSnapshotRange = tokenSnapshotRange;
                    context.CurrentFunction = function;
                  }

                  return;
                }

              default:
                {
                  return;
                }
            }
          }

          token = reader.ReadToken();
        } while (!reader.IsAtSnapshotEnd);
      }
    }

    /// <summary>
    /// Reads the parse data again because the backward walk has only the caret offset and the
    /// token. Returns null as soon as any step of the lookup is missing or the caret line has no
    /// rung.
    /// </summary>
    private static FunctionAstNode FindFunctionNode(TextSnapshotOffset snapshotOffset, IToken token)
    {
      var reader = snapshotOffset.Snapshot.GetReader(snapshotOffset.Offset);
      TextPosition textPosition = reader.Snapshot.OffsetToPosition(snapshotOffset.Offset);

      var document = snapshotOffset.Snapshot.Document as ICodeDocument;
      if (document == null)
      {
        return null;
      }

      var parseData = document.ParseData as ILLParseData;
      if (parseData == null)
      {
        return null;
      }

      var listAstNode = parseData.Ast as RungListAstNode;
      if (listAstNode == null || listAstNode.HasMembers == false)
      {
        return null;
      }

      if (textPosition.Line >= listAstNode.Members.Count)
      {
        return null;
      }

      var tokenSnapshotRange = new TextSnapshotRange(reader.Snapshot, token.TextRange);
      return FindFunctionNode(listAstNode.Members[textPosition.Line], tokenSnapshotRange);
    }

    /// <summary>
    /// Searches depth-first, checking each node before its children. A node matches when it is a
    /// FunctionAstNode whose Value, which is its Name, equals the token text and whose start offset
    /// equals the token's. The first match found is returned.
    /// </summary>
    private static FunctionAstNode FindFunctionNode(
        IAstNode node, TextSnapshotRange functionSnapshot)
    {
      if (node.HasChildren == false)
      {
        return null;
      }

      foreach (IAstNode childNode in node.Children)
      {
        if (childNode is FunctionAstNode
            && childNode.Value == functionSnapshot.Text
            && childNode.StartOffset == functionSnapshot.StartOffset)
        {
          return childNode as FunctionAstNode;
        }

        var function = FindFunctionNode(childNode, functionSnapshot);
        if (function != null)
        {
          return function;
        }
      }

      return null;
    }

    /// <summary>
    /// Create context
    /// </summary>
    /// <param name="snapshotOffset">SnapshotOffset</param>
    /// <param name="includeArgumentInfo">Include argument info</param>
    public SimpleContext CreateContext(
        TextSnapshotOffset snapshotOffset, bool includeArgumentInfo, IEditorDocument editorDocument)
    {
      var ctx = new SimpleContext(snapshotOffset);

      // Document must be set before UpdateFromSnapshotText, because that method calls
      // OperateParseData on this shared operator.
      ParseDataOperator.Document = editorDocument;

      UpdateFromSnapshotText(ctx, includeArgumentInfo);
      return ctx;
    }

    /// <summary>
    /// An ITextChangeType whose description and key are constant strings.
    /// </summary>
    public class TypeA : ITextChangeType
    {
      public string Description
      {
        get
        {
          return "A des";
        }
      }

      public string Key
      {
        get
        {
          return "A Key";
        }
      }
    }
  }
}
