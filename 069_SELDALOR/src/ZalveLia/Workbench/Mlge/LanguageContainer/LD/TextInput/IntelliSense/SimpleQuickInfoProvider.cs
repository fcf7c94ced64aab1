/*
 * Shows hover quick info for function calls in the ladder text editor. GetContext asks the
 * language's SimpleContextFactory service for a context without argument info. That context is of
 * type FunctionCall only when the hovered token is a function reference followed by an identifier.
 * RequestSession then builds the parameter text through FunctionContentProvider and opens the tip
 * over the function name.
 */
namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.IntelliSense
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using ActiproSoftware.Windows.Controls.SyntaxEditor;
  using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt;
  using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt.Implementation;

  using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;

  using SELDALOR.TextBaseLadderEditor;
  using ActiproSoftware.Text.Utility;

  public class SimpleQuickInfoProvider : QuickInfoProviderBase
  {
    private readonly IInstructionsModel instructionsModel;

    /// <summary>
    /// Places this provider before the providers keyed CollapsedRegion and SquiggleTag.
    /// </summary>
    public SimpleQuickInfoProvider(IInstructionsModel instructionsModel)
      : base("Simple", new Ordering("CollapsedRegion", OrderPlacement.Before), 
                       new Ordering("SquiggleTag", OrderPlacement.Before))
    {
      this.instructionsModel = instructionsModel;
    }

    protected override IEnumerable<Type> ContextTypes
    {
      get { return new[] { typeof(SimpleContext) }; }
    }

    public override object GetContext(IEditorView view, int offset)
    {
      // When the language registers no SimpleContextFactory service, no context is created, and so
      // no tip appears.
      var localizer = view.SyntaxEditor.Document.Language.GetService<SimpleContextFactory>();
      if (localizer != null)
      {
        return localizer.CreateContext(
            new ActiproSoftware.Text.TextSnapshotOffset(view.CurrentSnapshot, offset),
            false,
            view.SyntaxEditor.Document);
      }

      return null;
    }

    protected override bool RequestSession(IEditorView view, object context)
    {
      var simpleContext = context as SimpleContext;

      if (simpleContext != null && simpleContext.InitializationSnapshotRange != null)
      {
        var session = new QuickInfoSession { Context = context };

        switch (simpleContext.Type)
        {
          case SimpleContextType.FunctionCall:
            {
              if (simpleContext.CurrentFunction != null)
              {
                var opListPara = simpleContext.CurrentFunction.Members.Select((x) => x.Name).ToList();

                List<string> funPara = this.instructionsModel.GetParameters(simpleContext.CurrentFunction.Name, opListPara);

                var funcContentProvider = new FunctionContentProvider(
                    simpleContext.CurrentFunction, this.instructionsModel)
                {
                  Parameters = funPara
                };

                session.Content = funcContentProvider.GetContent();
              }

              break;
            }

          // Default contexts produce no content, so the check below fails and the method returns
          // false.
          case SimpleContextType.Default:
            {
              break;
            }
        }

        if (session.Content != null)
        {
          // For FunctionCall contexts, the factory sets InitializationSnapshotRange to the range
          // of the function token.
          session.Open(view, simpleContext.InitializationSnapshotRange.Value.TextRange);
          return true;
        }
      }

      return false;
    }
  }
}
