using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;

namespace ZalveLia.Workbench.WpfUtilities
{
    /// <summary>
    /// The command target that a tool window or editor pane hands the shell for its WPF content: the shell's
    /// standard edit commands (cut, copy, paste, delete, select all, undo, redo) become the WPF application
    /// commands on the element, enabled when the element can execute them. With <c>onlyWhenFocused</c>, the
    /// commands reach the element only while the keyboard focus is within it.
    /// </summary>
    public class OleCommandTargetTranslator : IOleCommandTarget
    {
        private readonly UIElement _target;
        private readonly bool _onlyWhenFocused;

        public OleCommandTargetTranslator(UIElement target, bool onlyWhenFocused)
        {
            _target = target;
            _onlyWhenFocused = onlyWhenFocused;
        }

        public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            for (int i = 0; i < cCmds; i++)
            {
                RoutedCommand command = Translate(pguidCmdGroup, prgCmds[i].cmdID);
                if (command == null)
                {
                    return (int)Constants.OLECMDERR_E_NOTSUPPORTED;
                }

                prgCmds[i].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                if (command.CanExecute(null, _target))
                {
                    prgCmds[i].cmdf |= (uint)OLECMDF.OLECMDF_ENABLED;
                }
            }

            return VSConstants.S_OK;
        }

        public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            RoutedCommand command = Translate(pguidCmdGroup, nCmdID);
            if (command == null || !command.CanExecute(null, _target))
            {
                return (int)Constants.OLECMDERR_E_NOTSUPPORTED;
            }

            command.Execute(null, _target);
            return VSConstants.S_OK;
        }

        private RoutedCommand Translate(Guid group, uint id)
        {
            if (group != VSConstants.GUID_VSStandardCommandSet97 || (_onlyWhenFocused && !_target.IsKeyboardFocusWithin))
            {
                return null;
            }

            switch ((VSConstants.VSStd97CmdID)id)
            {
                case VSConstants.VSStd97CmdID.Cut:
                    return ApplicationCommands.Cut;
                case VSConstants.VSStd97CmdID.Copy:
                    return ApplicationCommands.Copy;
                case VSConstants.VSStd97CmdID.Paste:
                    return ApplicationCommands.Paste;
                case VSConstants.VSStd97CmdID.Delete:
                    return ApplicationCommands.Delete;
                case VSConstants.VSStd97CmdID.SelectAll:
                    return ApplicationCommands.SelectAll;
                case VSConstants.VSStd97CmdID.Undo:
                    return ApplicationCommands.Undo;
                case VSConstants.VSStd97CmdID.Redo:
                    return ApplicationCommands.Redo;
                default:
                    return null;
            }
        }
    }
}
