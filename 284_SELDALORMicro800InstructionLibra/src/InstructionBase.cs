/*
 * Base for palette instructions that keeps their enabled state and theme in step with shell
 * services. The constructor routes the PerformAdd event to the abstract AddInstructionOnEditor.
 * RegisterEvents then subscribes to the debugger listener and the display theme service and calls
 * each handler once, so the instruction starts in the current mode and theme. IsEnabled stays true
 * only in design mode, so instructions cannot be added while debugging. DisposeInternal removes
 * both subscriptions, and when no shell exists neither method looks up any service.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.DebugEngine;
using SELDALOR.DisplayThemeManagerService;
using SELDALOR.InstructionLibrary.Interop;

namespace SELDALOR.Micro800.InstructionLibrary
{
    [DebuggerDisplay("{Name}")]
    public abstract class InstructionBase : Instruction
    {
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        protected readonly object EditorView;

        protected Dictionary<string, string> InstructionMapping;

        protected InstructionBase(object editor)
        {
            EditorView = editor;
            PerformAdd += (s, args) =>
            {
                AddInstructionOnEditor();
            };
            // Default for when no debugger listener is available; RegisterEvents may turn it off
            // straight away.
            IsEnabled = true;

            RegisterEvents();
        }

        protected abstract void AddInstructionOnEditor();

        private void RegisterEvents()
        {
            if (AcfShell.Shell == null)
            {
                return;
            }

            var acfDebuggerListener = AcfShell.Shell.GetService(typeof(IAcfDebuggerListener)) as IAcfDebuggerListener;
            if (acfDebuggerListener != null)
            {
                // Removing first keeps the handler from being attached twice if registration runs
                // again for this instance.
                acfDebuggerListener.OnDebugModeChanged -= OnDebugModeChanged;
                acfDebuggerListener.OnDebugModeChanged += OnDebugModeChanged;
                // Syncs with the current debug mode instead of waiting for the next change.
                OnDebugModeChanged(acfDebuggerListener.DebugMode);
            }

            var displayThemeManagerSvc = AcfShell.Shell.GetService(typeof(IDisplayThemeManagerService)) as IDisplayThemeManagerService;
            if (displayThemeManagerSvc == null)
            {
                return;
            }

            displayThemeManagerSvc.ThemeChangedHandeler -= OnDisplayThemeChanged;
            displayThemeManagerSvc.ThemeChangedHandeler += OnDisplayThemeChanged;
            // This runs from the base constructor, so a derived override runs before the derived
            // constructor body and must not rely on fields that body sets.
            OnDisplayThemeChanged(
                this,
                new ThemeChangedEventArgs(displayThemeManagerSvc.CurrentTheme));
        }

        private void UnRegisterEvents()
        {
            if (AcfShell.Shell == null)
            {
                return;
            }

            var acfDebuggerListener = AcfShell.Shell.GetService(typeof(IAcfDebuggerListener)) as IAcfDebuggerListener;
            if (acfDebuggerListener != null)
            {
                acfDebuggerListener.OnDebugModeChanged -= OnDebugModeChanged;
            }

            var displayThemeManagerSvc = AcfShell.Shell.GetService(typeof(IDisplayThemeManagerService)) as IDisplayThemeManagerService;
            if (displayThemeManagerSvc == null)
            {
                return;
            }

            displayThemeManagerSvc.ThemeChangedHandeler -= OnDisplayThemeChanged;
        }

        protected virtual void OnDisplayThemeChanged(object sender, ThemeChangedEventArgs propertyChangedEventArgs)
        {
        }

        protected override void DisposeInternal(bool disposing)
        {
            UnRegisterEvents();
        }

        private void OnDebugModeChanged(AcfDBGMODE newMode)
        {
            // Every mode other than DBGMODE_Design disables the instruction.
            IsEnabled = newMode == AcfDBGMODE.DBGMODE_Design;
        }
    }
}
