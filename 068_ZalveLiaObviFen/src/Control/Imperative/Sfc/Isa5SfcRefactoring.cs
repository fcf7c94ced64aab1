/*
 * Renames a step's references inside the text of the action and transition language containers
 * owned by a fixed snapshot of SFC elements. For each text container it finds every occurrence of
 * the step name followed by .x or .t and rewrites just the name in place.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative.Sfc;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc {
  /// <summary>
  ///   Provides refactoring of step references within SFC statements
  /// </summary>
  public class Isa5SfcRefactoring {
    protected readonly List<IAcfSfcElement> Statements;

    public Isa5SfcRefactoring(IEnumerable<IAcfSfcElement> statements) {
      Statements = new List<IAcfSfcElement>(statements);
    }

    #region Common methods

    /// <summary>
    ///   Renames references to step from action and transition conditions
    /// </summary>
    public void RenameStepReferences(string currentName, string newName) {
      var list = Statements
        .OfType<IAcfLanguageContainerCollectionProvider>()
        .SelectMany(provider => provider.LangageContainers.OfType<IAcfTextLanguageContainer>());
      foreach (var languageContainer in list) {
        lock (((IAcfTextLanguageContainer)languageContainer).SyncRoot) {
          var references = LocateStepReferences(languageContainer.Text, currentName)
            .OrderByDescending(match => match.Index);
          if (!references.Any())
            continue;
          var text = new StringBuilder(languageContainer.Text);
          foreach (var match in references) {
            text.Remove(match.Index, match.Length);
            text.Insert(match.Index, newName);
          }
          languageContainer.Text = text.ToString();
        }
      }
    }

    /// <summary>
    ///   Locates references to step from action and transition conditions
    /// </summary>
    private static IEnumerable<Capture> LocateStepReferences(string content, string name) {
      // Matching ignores case, and the name must not touch a letter, digit or underscore before
      // it. With name S1 the text "S1.X and S10.t" matches only the first reference, and "S1.X"
      // becomes "Step2.X" for newName Step2.
      var pattern = string.Format(@"(^|[^_a-z0-9])(?<Name>{0})\.[xt]([^_a-z0-9]|$)", name);
      var match = new Regex(pattern, RegexOptions.IgnoreCase).Match(content);
      while (match.Success) {
        yield return match.Groups["Name"];
        match = match.NextMatch();
      }
    }

    #endregion
  }
}
