using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative.Sfc;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
  /// <summary>
  /// Links an action reference in the SFC statements to its concrete action and to the UI control
  /// that shows it.
  /// </summary>
  public class Isa5SfcActionReference : Isa5SfcElement
  {
    // Implementation Note : the action is the concrete action in the SFC statements. The action control is the UI that reference the concrete action.

    private IAcfAction _action;
    private IAcfActionControl _actionControl;

    public Isa5SfcActionReference(IAcfElement context) : base(context) { }

    internal IAcfAction Action
    {
      get { return _action; }
      set { SetAction(value); }
    }

    private void SetAction(IAcfAction action)
    {
      if (ReferenceEquals(_action, action))
        return;

      _action = action;
    }

    internal IAcfActionControl ActionControl
    {
      get { return _actionControl; }
      set { SetActionControl(value); }
    }

    private void SetActionControl(IAcfActionControl actionControl)
    {
      if (ReferenceEquals(_actionControl, actionControl))
        return;

      _actionControl = actionControl;
    }

    #region Overrides of Isa5SfcElement

    protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolTable)
    {
      IEnumerable<Isa5SfcAction> actions = symbolTable.FindAll<Isa5SfcAction>(Name);
      // SkipWhile drops only the leading referenced actions, so the first action that is not yet
      // referenced wins. A referenced action later in the sequence is still kept.
      IEnumerable<Isa5SfcAction> orderedActions = actions.SkipWhile(action => action.IsReferenced());
      // With no match the current action stays bound instead of being cleared.
      if (!orderedActions.Any()) // there's no new action with the same name
        return;

      SetAction(orderedActions.First());
    }
    #endregion
  }
}
