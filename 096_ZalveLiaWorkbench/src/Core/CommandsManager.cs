using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalveLia.Workbench.Core
{
    using Acf;
    using Globalization;
    using Internal.Command;
    using Statistics.Util;

    /// <summary>
    /// Gère et invoque les commandes.
    /// </summary>
    /// <devdoc>
    /// Il peut arriver que des commandes soit executées sans que la gestion des commande en soit averti, comme c'est le cas des simples textbox.
    /// </devdoc>
    public sealed class CommandsManager : IWbCommandInvoker, IDisposable
    {
        /// <summary>
        /// Commands already executed or reversed. The top is what Undo reverses next, and
        /// IsModified compares it by reference with the saved command.
        /// </summary>
        private Stack<IWbCommand> _undoStack = new Stack<IWbCommand>();
        private Stack<IWbCommand> _redoStack = new Stack<IWbCommand>();
        /// <summary>
        /// Open blocks, innermost on top. While any block is open, Do adds commands to the top
        /// block instead of the undo stack.
        /// </summary>
        private Stack<MultiCommand> _multiBlocks = new Stack<MultiCommand>();
        private bool _isDoingUndoOrRedo;
        private bool _isExecutingAction;
        /// <summary>
        /// The undo-stack top at the last SaveState, or null if the stack was empty. IsModified
        /// compares it by reference only.
        /// </summary>
        private IWbCommand _savedCommand;
        private readonly object _context;

        /// <summary>
        /// Notifier the action to take.
        /// </summary>
        /// <remarks>
        /// Use by the Editor, this action involve an action after an undo or a Redo to update the editor before the next action.
        /// </remarks>
        public event Action<IWbCommand> ExecutingCommand;

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="CommandsManager"/>.
        /// </summary>
        public CommandsManager()
        {
            _isDoingUndoOrRedo = false;
        }

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="CommandsManager"/>.
        /// </summary>
        /// <param name="context">Le context.</param>
        public CommandsManager(object context)
        {
            _context = context;
        }

        /// <summary>
        /// Clear the undo/redo stacks.
        /// </summary>
        public void Dispose()
        {
            if (_undoStack != null)
            {
                _undoStack.Clear();
                _undoStack = null;
            }
            if (_redoStack != null)
            {
                _redoStack.Clear();
                _redoStack = null;
            }
            if (_multiBlocks != null)
            {
                _multiBlocks.Clear();
                _multiBlocks = null;
            }
        }

        public void BeginBlock()
        {
            BeginBlock(false);
        }

        /// <summary>
        /// Opens a block. With lastBlock true and a MultiCommand on top of the undo stack, that
        /// block is popped and reopened, so new commands join the previous undo step instead of
        /// making a new one.
        /// </summary>
        public void BeginBlock(bool lastBlock)
        {
            MultiCommand lastBlockCommand = null;

            if (lastBlock && _undoStack.Count > 0)
            {
                lastBlockCommand = _undoStack.Peek() as MultiCommand;
            }

            if (lastBlockCommand != null)
            {
                _undoStack.Pop();
                _multiBlocks.Push(lastBlockCommand);
            }
            else
            {
                _multiBlocks.Push(new MultiCommand());
            }
        }

        /// <summary>
        /// Closes the innermost block. An empty block is dropped. A non-empty one goes into its
        /// enclosing block, or onto the undo stack if it was outermost. Returns false when nothing
        /// was added, including when no block was open.
        /// </summary>
        public bool CloseBlock()
        {
            bool added = false;

            if (_multiBlocks.Count > 0)
            {
                MultiCommand block = _multiBlocks.Pop();
                if (block.Commands.Count > 0)
                {
                    added = true;
                    if (_multiBlocks.Count > 0)
                    {
                        _multiBlocks.Peek().Commands.Add(block);
                    }
                    else
                    {
                        _undoStack.Push(block);
                    }
                }
            }
            
            // The redo history is cleared only when a block was really added. Closing an empty
            // block leaves redo available.
            if (_redoStack.Count > 0)
            {
                if (added)
                {
                    _redoStack.Clear();
                }
            }
            return added;
        }

        /// <summary>
        /// Execute the specified action and push it on the undo stack.
        /// </summary>
        /// <param name="cmd">The command to execute..</param>
        /// <exception cref="ArgumentNullException"><paramref name="cmd"/> is <c>null</c>.</exception>
        /// <exception cref="WbCommandExecutionException">An exception occured while executing the command.</exception>
        public void Do(IWbCommand cmd)
        {
            // The logger is started before the command runs, so the recorded delta time includes
            // execution.
            ICsvLogger log = CsvLoggerFactory.StartNew();
            Do(cmd, true);
            string tmp1 = string.Empty;
            string tmp2 = string.Empty; 
            if (_context is IAcfNamedPart)
            {
                tmp1 = ((IAcfNamedPart)_context).FullName;
                tmp2 = ((IAcfNamedPart)_context).Name;
            }
            // Without a named context both strings stay empty, and Split yields one empty element,
            // so index 0 is always valid. For a FullName of "A.B.C" the first field is "A".
            log.InsertRecordWithDeltaTime(tmp1.Split(new char[] { '.' })[0], tmp2, "Command:" + cmd);
        }

        /// <summary>
        /// Execute the command.
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="isExecute">if set to <c>true</c> the <paramref name="cmd"/> is executed, otherwise the execution is pass trough and the command is only prepared. </param>
        /// <devdoc>A command can be managed by the <see cref="CommandsManager"/> without being executed at the time it's put in the stack because the commands has already been executed.
        /// For exemple, a copy/paste text in a text box will cause a command to be generated.
        /// </devdoc>
        public void Do(IWbCommand cmd, bool isExecute)
        {
            if (cmd is null)
            {
                throw new ArgumentNullException("cmd");
            }
            // Any new command drops the redo history, even if it later fails or is not undoable.
            if (_redoStack.Count > 0)
            {
                // Cf Ref 238155.
                _redoStack.Clear();
            }
            try
            {
                _isExecutingAction = true;
                if (isExecute)
                    cmd.Execute();
                var macroCmd = cmd as IWbMacroCommand;
                // Only macro commands that report IsUndoable false are left off the undo stack.
                // Every other command is always recorded.
                if ((macroCmd == null) || macroCmd.IsUndoable)
                {
                    if (_multiBlocks.Count == 0)
                    {
                        _undoStack.Push(cmd);
                    }
                    else
                    {
                        _multiBlocks.Peek().Commands.Add(cmd);
                    }
                }
            }
            catch (WbCommandExecutionException)
            {
                // must be handle buy the call.
                throw;
            }
            finally
            {
                _isExecutingAction = false;
            }
            RaiseExecutingCommand(cmd);
        }

        /// <summary>
        /// Undoes the specified command.
        /// </summary>
        /// <exception cref="Exception">The command throw an <see cref="Exception"/> when it is reversed.</exception>
        public void Undo()
        {
            Undo(true);
        }

        /// <summary>
        /// With bPutOnRedoStack false the reversed command is dropped and cannot be redone.
        /// </summary>
        public void Undo(bool bPutOnRedoStack)
        {
            try
            {
                _isDoingUndoOrRedo = true;
                if (_undoStack.Count > 0)
                {
                    //Get top undo
                    var cmd = _undoStack.Pop();
                    try
                    {
                        cmd.Reverse();
                        if (bPutOnRedoStack)
                        {
                            _redoStack.Push(cmd);
                        }
                        RaiseExecutingCommand(cmd);
                    }
                    catch (Exception ex)
                    {
                        // On failure the command goes back on the undo stack, so CanUndo and
                        // IsModified stay as before the attempt.
                        _undoStack.Push(cmd);
                        string msg = Common.UndoCommandFailed + Environment.NewLine + ex.Message;
                        throw new Exception(msg, ex);
                    }
                }
            }
            finally
            {
                _isDoingUndoOrRedo = false;
            }
        }

        /// <summary>
        /// Redoes the specified command.
        /// </summary>
        /// <exception cref="Exception">The command throw an <see cref="Exception"/> when it is redone.</exception>
        public void Redo()
        {
            try
            {
                _isDoingUndoOrRedo = true;
                if (_redoStack.Count > 0)
                {
                    // Get top redo
                    var cmd = _redoStack.Pop();
                    try
                    {
                        cmd.Execute();
                        _undoStack.Push(cmd);
                        RaiseExecutingCommand(cmd);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        // Engine returns an exception when the redo operation cannot be completed.
                        //In that case, there is nothing more to do.
                    }
                    catch (Exception ex)
                    {
                        // Any other failure puts the command back on the redo stack before
                        // rethrowing a wrapped exception.
                        _redoStack.Push(cmd);
                        string msg = Common.RedoCommandFailed + Environment.NewLine + ex.Message;
                        throw new Exception(msg, ex);
                    }
                }
            }
            finally
            {
                _isDoingUndoOrRedo = false;
            }
        }

        /// <summary>
        /// Discard all the command in the undo and redo stack.
        /// </summary>
        public void Reset()
        {
            // _savedCommand is not cleared here. After Reset, IsModified is false only if nothing
            // was saved, or the state was saved with an empty stack.
            _multiBlocks.Clear();
            _undoStack.Clear();
            _redoStack.Clear();
        }

        /// <summary>
        /// Rollback the last sequence of command.
        /// </summary>
        /// <devdoc>
        /// This methode should be called when Do command trow an exception.
        /// </devdoc>
        public void RollBack()
        {
            // Reverses the innermost open block and discards it. The block is not added to either
            // stack, and the outer blocks stay open.
            if (_multiBlocks.Count > 0)
            {
                var cmd = _multiBlocks.Pop();
                cmd.Reverse();
            }
        }

        /// <summary>
        /// Gets a value that indicated whether an undo operation is available.
        /// </summary>
        public bool CanUndo => _undoStack.Count > 0;

        /// <summary>
        /// Gets a value that indicated whether an redo operation is available.
        /// </summary>
        public bool CanRedo => _redoStack.Count > 0;

        /// <summary>
        /// Gets a value that indicates whether an undo/redo is underway.
        /// </summary>
        public bool IsDoingUndoRedo => _isDoingUndoOrRedo;

        /// <summary>
        /// Gets a value that indicates whether an action is executing through do method.
        /// </summary>
        public bool IsExecutingAction => _isExecutingAction;

        /// <summary>
        /// Gets a value that indicates whether the content of the undo stack differ from the saved state.
        /// </summary>
        public bool IsModified
        {
            get
            {
                // An empty undo stack counts as null. So a state saved with an empty stack is
                // unmodified again after undoing everything.
                IWbCommand topCommand = null;
                if (_undoStack.Count > 0)
                {
                    topCommand = _undoStack.Peek();
                }
                if (object.ReferenceEquals(topCommand, _savedCommand))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Saves the current state of the undo stack.
        /// </summary>
        public void SaveState()
        {
            _savedCommand = null;
            if (_undoStack.Count > 0)
            {
                _savedCommand = _undoStack.Peek();
            }
        }

        /// <summary>
        /// Gets the top command on the undo stack.
        /// </summary>
        /// <remarks>If the top item in the undo stack is a <see cref="CommandsManager.MultiCommand"/>,
        /// the last command in the stack is returned.</remarks>
        public IWbCommand TopUndo
        {
            get
            {
                // While a block is open, its last direct command is returned, even if that command
                // is a nested block. The undo stack is not consulted then.
                if (_multiBlocks.Count > 0)
                {
                    var mc = _multiBlocks.Peek();
                    if (mc.Commands.Count > 0)
                    {
                        return mc.Commands.Last();
                    }
                }
                if (_undoStack.Count > 0)
                {
                    var cmd = _undoStack.Peek();
                    var mcc = cmd as MultiCommand;
                    // Descends nested blocks to the innermost last command. An empty nested block
                    // yields null.
                    while (mcc != null)
                    {
                        cmd = mcc.Commands.LastOrDefault();
                        mcc = cmd as MultiCommand;
                    }
                    return cmd;
                }
                return null;
            }
        }

        private void RaiseExecutingCommand(IWbCommand command)
        {
            if (command is null)
            {
                throw new ArgumentNullException("command");
            }
            if (ExecutingCommand != null)
            {
                ExecutingCommand(command);
            }
        }

        /// <summary>
        /// Groups several commands into one undo/redo step. Execute runs them in insertion order,
        /// and Reverse undoes them in the opposite order, so each command is reversed against the
        /// state it left.
        /// </summary>
        private class MultiCommand : IWbCommand
        {
            /// <summary>
            /// Gets the commands.
            /// </summary>
            public List<IWbCommand> Commands => _commands;

            public void Dispose()
            {
                if (_commands != null)
                {
                    _commands.Clear();
                    _commands = null;
                }

            }

            public void Execute()
            {
                foreach (var cmd in _commands)
                {
                    cmd.Execute();
                }
            }

            public void Reverse()
            {

                for (int i = _commands.Count - 1; i >= 0; i--)
                {
                    _commands[i].Reverse();
                }
            }

            private List<IWbCommand> _commands = new List<IWbCommand>();
        }
    }
}
