namespace ZalveLia.Acf.VsxBase.Shell
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.OLE.Interop;

    /// <summary>
    /// The command target of a tool window whose content is WPF: the shell's standard commands
    /// (group VSStd97 and id: cut, copy, paste, delete, select all, undo, redo, find, print ...) are
    /// translated into the WPF routed commands and asked of the content, or of the element that
    /// has the keyboard focus inside it when <c>useFocusedElement</c> is set.
    /// </summary>
    public class OleCommandTargetTranslator : IOleCommandTarget
    {
        private static readonly Dictionary<uint, RoutedCommand> _standardCommands = new Dictionary<uint, RoutedCommand>
        {
            { (uint)VSConstants.VSStd97CmdID.Cut, ApplicationCommands.Cut },
            { (uint)VSConstants.VSStd97CmdID.Copy, ApplicationCommands.Copy },
            { (uint)VSConstants.VSStd97CmdID.Paste, ApplicationCommands.Paste },
            { (uint)VSConstants.VSStd97CmdID.Delete, ApplicationCommands.Delete },
            { (uint)VSConstants.VSStd97CmdID.SelectAll, ApplicationCommands.SelectAll },
            { (uint)VSConstants.VSStd97CmdID.Undo, ApplicationCommands.Undo },
            { (uint)VSConstants.VSStd97CmdID.Redo, ApplicationCommands.Redo },
            { (uint)VSConstants.VSStd97CmdID.Find, ApplicationCommands.Find },
            { (uint)VSConstants.VSStd97CmdID.Replace, ApplicationCommands.Replace },
            { (uint)VSConstants.VSStd97CmdID.Print, ApplicationCommands.Print },
            { (uint)VSConstants.VSStd97CmdID.Refresh, NavigationCommands.Refresh },
        };

        private readonly UIElement _target;
        private readonly bool _useFocusedElement;

        public OleCommandTargetTranslator(UIElement target, bool useFocusedElement)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            _target = target;
            _useFocusedElement = useFocusedElement;
        }

        public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            if (pguidCmdGroup != VSConstants.GUID_VSStandardCommandSet97)
            {
                return (int)Constants.OLECMDERR_E_UNKNOWNGROUP;
            }
            for (int i = 0; i < cCmds; i++)
            {
                RoutedCommand command;
                if (!_standardCommands.TryGetValue(prgCmds[i].cmdID, out command))
                {
                    return (int)Constants.OLECMDERR_E_NOTSUPPORTED;
                }
                prgCmds[i].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                if (command.CanExecute(null, CommandTarget))
                {
                    prgCmds[i].cmdf |= (uint)OLECMDF.OLECMDF_ENABLED;
                }
            }
            return VSConstants.S_OK;
        }

        public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            if (pguidCmdGroup != VSConstants.GUID_VSStandardCommandSet97)
            {
                return (int)Constants.OLECMDERR_E_UNKNOWNGROUP;
            }
            RoutedCommand command;
            if (!_standardCommands.TryGetValue(nCmdID, out command))
            {
                return (int)Constants.OLECMDERR_E_NOTSUPPORTED;
            }
            IInputElement target = CommandTarget;
            if (!command.CanExecute(null, target))
            {
                return (int)Constants.OLECMDERR_E_DISABLED;
            }
            command.Execute(null, target);
            return VSConstants.S_OK;
        }

        /// <summary>The focused element when it lies inside the content and is asked for, else the content.</summary>
        private IInputElement CommandTarget
        {
            get
            {
                if (_useFocusedElement)
                {
                    DependencyObject focused = Keyboard.FocusedElement as DependencyObject;
                    if (focused != null && (focused == _target || _target.IsAncestorOf(focused)))
                    {
                        return (IInputElement)focused;
                    }
                }
                return _target;
            }
        }
    }
}
