/*
 * Groups several editor commands so they run and undo as one step: Execute runs them in push
 * order, and Reverse undoes them in the opposite order.
 */
using System.Collections.Generic;
using ZalveLia.Workbench.Internal.Command;

namespace SELDALOR.Framework.AutoRenamePackage
{
  class CompoundCommand : IWbCommand
  {
    private List<IWbCommand> _commands = new List<IWbCommand>();

    public void PushCommand(IWbCommand command)
    {
      _commands.Add(command);
    }

    #region IWbCommand Members

    public void Execute()
    {
      for (int i = 0; i < _commands.Count; ++i)
      {
        _commands[i].Execute();
      }
    }

    /// <summary>
    /// The last pushed command is undone first, so each undo sees the state its own command left.
    /// </summary>
    public void Reverse()
    {
      for (int i = _commands.Count - 1; i >= 0; --i)
      {
        _commands[i].Reverse();
      }
    }

    #endregion
  }
}
