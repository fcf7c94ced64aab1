/*
 * Shows parameter-info tips for function calls in the ladder text editor. A tip can start from a
 * text change whose caret token is in keyword lexical state. Either the change is an auto-correct
 * edit, or a space was typed just after a square bracket or a bracketed operand. The handler waits
 * briefly for the parse data to refresh, then asks SimpleContextFactory for the function and
 * argument index at the caret. The function's operand names and IInstructionsModel supply the
 * parameter list, which a FunctionContentProvider displays. Selection changes repeat the same
 * lookup to move the highlighted parameter or close the tip, and autoEvent is the state shared
 * between the text-change and parse-data handlers.
 */
using ActiproSoftware.Text;
using ActiproSoftware.Text.Lexing;
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Text.Utility;

using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;

using SELDALOR.TextBaseLadderEditor;

namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.IntelliSense
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Threading;

  using ActiproSoftware.Windows.Controls.SyntaxEditor;
  using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt;
  using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt.Implementation;

  public sealed class SimpleParameterInfoProvider :
      ParameterInfoProviderBase, 
      IEditorDocumentTextChangeEventSink, 
      ICodeDocumentPropertyChangeEventSink,
      IDisposable,
      IEditorViewSelectionChangeEventSink
  {
    private readonly IInstructionsModel instructionsModel;
    /// <summary>
    /// This is the longest time, in milliseconds, that a text change waits for
    /// NotifyParseDataChanged before building the context.
    /// </summary>
    private const int WaitInterval = 2000;
    /// <summary>
    /// A new event is created on each qualifying text change, and NotifyParseDataChanged signals
    /// it. The field is null until the first such change.
    /// </summary>
    private AutoResetEvent autoEvent;
    /// <summary>
    /// Compared case-insensitively with the description of the text change type to detect
    /// auto-correct edits.
    /// </summary>
    private const string AutoCorrectTyping = "Auto-correct";
    private const string SpaceString = " ";
    private bool disposed;
    /// <summary>
    /// While this is false, RequestSession builds one signature item instead of one item per
    /// parameter list.
    /// </summary>
    private bool isMulitiTooltip = false;

    public SimpleParameterInfoProvider(IInstructionsModel instructionsModel) : base("Simple")
    {
      this.instructionsModel = instructionsModel;
    }

    void IEditorDocumentTextChangeEventSink.NotifyDocumentTextChanging(
        SyntaxEditor editor, EditorSnapshotChangingEventArgs e)
    {
      // Nothing
    }

    void IEditorDocumentTextChangeEventSink.NotifyDocumentTextChanged(
        SyntaxEditor editor, EditorSnapshotChangedEventArgs e)
    {
      OnDocumentTextChanged(editor, e);
    }

    public void NotifyFileNameChanged(ICodeDocument document, StringPropertyChangedEventArgs e)
    {
    }

    /// <summary>
    /// Lets a text-change handler waiting in OnDocumentTextChanged continue as soon as new parse
    /// data exists, instead of waiting the full interval.
    /// </summary>
    public void NotifyParseDataChanged(ICodeDocument document, ParseDataPropertyChangedEventArgs e)
    {
      if (autoEvent == null)
      {
        return;
      }

      autoEvent.Set();
    }

    void IEditorViewSelectionChangeEventSink.NotifySelectionChanged(IEditorView view, EditorViewSelectionEventArgs e)
    {
      OnViewSelectionChanged(view);
    }

    private void OnViewSelectionChanged(IEditorView view)
    {
      if (view == null)
      {
        return;
      }

      // Only a session that is already open in this same view is updated. Opening new sessions is
      // left to text changes.
      IParameterInfoSession exitSession = GetExistOpenSession(view);
      if (exitSession == null)
      {
        return;
      }

      if (exitSession.View != view)
      {
        return;
      }

      UpdateCurrentSession(view, exitSession);
    }

    private void OnDocumentTextChanged(SyntaxEditor editor, EditorSnapshotChangedEventArgs e)
    {
      if (editor == null || e == null || e.Handled)
      {
        return;
      }

      IToken token = editor.ActiveView.GetReader().Token;
      // Only edits whose caret token is in the KeyWords lexical state can start a tip.
      if (token == null || token.LexicalStateId != (int)LexicalState.KeyWords)
      {
        return;
      }

      IParameterInfoSession exitSession = GetExistOpenSession(editor.ActiveView);


      bool isAutoTyping = e.TextChange.Type.Description.Equals(AutoCorrectTyping, StringComparison.CurrentCultureIgnoreCase);

      bool isSpaceTyping = e.TypedText != null && e.TypedText.Equals(SpaceString, StringComparison.CurrentCultureIgnoreCase);

      // Continues for any auto-correct change. For a typed space, it continues only when no tip is
      // open and IsOptionalParamterList accepts the tokens before the caret.
      if (!isAutoTyping && (!isSpaceTyping || exitSession != null
          || !IsOptionalParamterList(editor.ActiveView)))
      {
        return;
      }

      // Blocks this handler until NotifyParseDataChanged signals or WaitInterval ms pass. The
      // context lookup below then reads parse data that can include the new text.
      autoEvent = new AutoResetEvent(false);
      autoEvent.WaitOne(WaitInterval);

      if (isAutoTyping)
      {
        editor.Caret.Offset = editor.Caret.Offset - 1;
      }

      if (exitSession == null)
      {
        RequestSession(editor.ActiveView);
      }
    }

    private IParameterInfoSession GetExistOpenSession(IEditorView view)
    {
      if (view == null)
      {
        return null;
      }

      IParameterInfoSession paramterInfoSession =
          view.SyntaxEditor.IntelliPrompt.Sessions[IntelliPromptSessionTypes.ParameterInfo]
              as IParameterInfoSession;
      if (paramterInfoSession != null && paramterInfoSession.IsOpen)
      {
        return paramterInfoSession;
      }

      return null;
    }

    /// <summary>
    /// Returns false only when there is no view or no function context. Once a function is found it
    /// returns true, even when the tip is closed instead of opened.
    /// </summary>
    public override bool RequestSession(IEditorView view)
    {
      if (view == null)
      {
        return false;
      }

      var simpleContextFactory = new SimpleContextFactory();

      SimpleContext context = simpleContextFactory.CreateContext(
          view.Selection.EndSnapshotOffset, true, view.SyntaxEditor.Document);
      if (context == null || context.CurrentFunction == null || context.ArgumentListSnapshotOffset == null)
      {
        return false;
      }

      var session = new ParameterInfoSession();
      bool result = true;

      if (context.CurrentFunction != null)
      {
        // These are the operand names already written for this call. GetParameters receives them
        // together with the function name.
        var opListPara = context.CurrentFunction.Members.Select((x) => x.Name).ToList();

        var funParaList = this.instructionsModel.GetParameters(context.CurrentFunction.Name, opListPara);
        if (isMulitiTooltip)
        {
          foreach (var funParaMultiList in this.instructionsModel.GetParametersList(context.CurrentFunction.Name))
          {
            var content = new FunctionContentProvider(context.CurrentFunction, this.instructionsModel);

            var signatureItem = new SignatureItem(content, context.CurrentFunction);
            session.Items.Add(signatureItem);

            content.Parameters = funParaMultiList;

            // In multi-list mode every item highlights the parameter after the written operands.
            // The list that IsParametersEquial matches against funParaList becomes the selection.
            content.ParameterIndex = context.CurrentFunction.Members.Count;

            if (this.instructionsModel.IsParametersEquial(funParaMultiList, funParaList))
            {
              session.Selection = signatureItem;
            }
          }
        }

        else
        {
          var content = new FunctionContentProvider(context.CurrentFunction, this.instructionsModel);

          session.Items.Add(new SignatureItem(content, context.CurrentFunction));

          content.Parameters = funParaList;

          content.ParameterIndex = context.ArgumentIndex;

          // The next parameter has out of functionTip's max parameter index
          if (content.ParameterIndex == opListPara.Count && content.ParameterIndex == funParaList.Count)
          {
            // Example: with a two-parameter list, two operands written and ArgumentIndex 2, the
            // caret is past the last parameter, so the session is closed below instead of opened.
            result = false;
          }
        }
      }

      view.Scroller.ScrollToCaret();

      if (result)
      {
        // Anchored at the end of the function name token found by the backward walk.
        session.Open(view, new TextRange(context.ArgumentListSnapshotOffset.Value.Offset));
      }
      else
      {
        session.Close(true);
      }

      return true;
    }

    /// <summary>
    /// Keeps an open tip in step with the caret. It closes the tip when no function is found, when
    /// the tip belongs to a function with another name (compared case-insensitively), or when
    /// ArgumentIndex equals the parameter count. Otherwise it refreshes the tip for the new index.
    /// If the selection is missing or is not a FunctionContentProvider, the tip is left unchanged.
    /// </summary>
    private void UpdateCurrentSession(IEditorView view, IParameterInfoSession exitedSession)
    {
      if (view == null)
      {
        return;
      }

      var simpleContextFactory = new SimpleContextFactory();

      SimpleContext context = simpleContextFactory.CreateContext(
          view.Selection.EndSnapshotOffset, true, view.SyntaxEditor.Document);
      if (context == null || context.CurrentFunction == null || context.ArgumentListSnapshotOffset == null)
      {
        exitedSession.Close(true);
        return;
      }

      ISignatureItem selection = exitedSession.Selection;
      if (selection == null)
      {
        return;
      }

      var content = selection.ContentProvider as FunctionContentProvider;
      if (content == null)
      {
        return;
      }

      if (!string.Equals(
          content.FunctionDecl.Name, context.CurrentFunction.Name, StringComparison.OrdinalIgnoreCase))
      {
        exitedSession.Close(true);
        return;
      }

      // Replaced with the freshly parsed node, so the content shows operands typed since the tip
      // opened.
      content.FunctionDecl = context.CurrentFunction;

      List<string> opListPara = context.CurrentFunction.Members.Select((x) => x.Name).ToList();

      var funParaList = this.instructionsModel.GetParameters(context.CurrentFunction.Name, opListPara);

      content.Parameters = funParaList;

      if (context.ArgumentIndex == content.Parameters.Count)
      {
        exitedSession.Close(true);
        return;
      }

      content.ParameterIndex = context.ArgumentIndex;
      view.Scroller.ScrollToCaret();

      exitedSession.Refresh();
    }

    /// <summary>
    /// Returns true when the token before the caret is an open or close square bracket, after
    /// skipping one identifier or literal. Example: with the caret after [x, x is skipped and [
    /// gives true. After a plain x with no bracket before it, the result is false.
    /// </summary>
    private bool IsOptionalParamterList(IEditorView view)
    {
      if (view == null)
      {
        return false;
      }

      TextSnapshotOffset offset = view.Selection.EndSnapshotOffset;
      var reader = offset.Snapshot.GetReader(offset.Offset);

      if (reader == null)
      {
        return false;
      }

      // Moves the reader to the token before the caret, which reader.Token then returns.
      reader.ReadTokenReverse();

      IToken previousToken = reader.Token;
      if (previousToken == null)
      {
        return false;
      }

      if (previousToken.Id == (int)LineLadderConstants.Identifier || previousToken.Id == (int)LineLadderConstants.Literal)
      {
        previousToken = reader.ReadTokenReverse();
      }

      if (previousToken != null
          && (previousToken.Id == (int)LineLadderConstants.OpenSquareBracket
          || previousToken.Id == (int)LineLadderConstants.CloseSquareBracket))
      {
        return true;
      }

      return false;
    }

    public void Dispose()
    {
      Dispose(true);
    }

    /// <summary>
    /// The disposed flag makes the event handle be released at most once; later calls do nothing.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (this.disposed)
      {
        return;
      }

      if (disposing)
      {
        if (this.autoEvent != null)
        {
          this.autoEvent.Dispose();
        }
      }

      // Indicate that the instance has been disposed.
      disposed = true;
    }
  }
}
