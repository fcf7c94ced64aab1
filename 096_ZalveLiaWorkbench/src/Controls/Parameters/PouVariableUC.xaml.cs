/*
 * A WPF user control that shows one POU variable and handles its selection, its clipboard and
 * delete commands, adding it to a spy list, and moving focus with arrow commands. Focus or a mouse
 * press puts the variable into the parent collection's selection. Copy exports every selected
 * variable into an envelope that goes on the clipboard. Delete removes every selected variable
 * from the provider behind the collection, and Cut runs Copy and then Delete. The can-execute
 * handlers check the IsEditable and IsDeletable properties, which read the DataContext each time
 * they are asked.
 */
namespace ZalveLia.Workbench.Controls.Parameters {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for PouVariableUC.xaml.
    /// </summary>
    public partial class PouVariableUC : UserControl {
        public PouVariableUC() {
            this.InitializeComponent();

            // These bindings send the standard Cut, Copy and Delete commands to the handlers
            // below, each paired with its can-execute check.
            this.CommandBindings.Add(new CommandBinding(
                ApplicationCommands.Cut, this.DoCut, this.QueryCut));
            this.CommandBindings.Add(new CommandBinding(
                ApplicationCommands.Copy, this.DoCopy, this.QueryCopy));
            this.CommandBindings.Add(new CommandBinding(
                ApplicationCommands.Delete, this.DoDelete, this.QueryDelete));
        }





        /// <summary>
        /// Focus selects this variable. Keyboard.Modifiers must equal Control exactly, so
        /// Ctrl+Shift falls to the else branch and replaces the selection instead of extending it.
        /// </summary>
        private void ContentControl_GotFocus(object sender, RoutedEventArgs e) {
            WbPouVariableInfo info = (WbPouVariableInfo) this.DataContext;
            if (Keyboard.Modifiers == ModifierKeys.Control) {
                // The current selection is copied into a new list, so it is not changed in place
                // before SelectVariables receives it.
                List<WbPouVariableInfo> vars = new List<WbPouVariableInfo>(info.Parent.SelectedVariables);
                vars.Add(info);
                info.Parent.SelectVariables(vars);
            } else {
                info.Parent.SelectVariables(new [] {info});
            }
        }
        private void headeredContentControl_LostFocus(object sender, RoutedEventArgs e) {
        }
        /// <summary>
        /// If the control already has focus, GotFocus will not fire again, so the handler is called
        /// directly. This way a plain click after a Ctrl-selection still narrows the selection to
        /// this variable. Marking the event handled stops it routing further.
        /// </summary>
        private void ContentControl_MouseButtonDown(object sender, MouseButtonEventArgs e) {
            if (e.LeftButton == MouseButtonState.Pressed ||
                e.RightButton == MouseButtonState.Pressed) {
                if (this.headeredContentControl.IsFocused) {
                    this.ContentControl_GotFocus(this.headeredContentControl, new RoutedEventArgs());
                } else {
                    this.headeredContentControl.Focus();
                }
                e.Handled = true;
            }
        }


#region Cut,Copy,Paste

        /// <summary>
        /// CanExecute keeps its default of false when the DataContext is not a variable info. Cut
        /// needs the port factory that DoCopy uses, and it also needs the variable to be both
        /// editable and deletable.
        /// </summary>
        private void QueryCut(object sender, CanExecuteRoutedEventArgs e) {
            WbPouVariableInfo info = this.DataContext as WbPouVariableInfo;
            if (info != null) {
                ZalveLia.Acf.Core.DistributedComponents.IAcfPortFactory factory =
                    (ZalveLia.Acf.Core.DistributedComponents.IAcfPortFactory) ((IServiceProvider) info.Variable).GetService(typeof(ZalveLia.Acf.Core.DistributedComponents.IAcfPortFactory));
                e.CanExecute = factory != null && this.IsEditable && this.IsDeletable;
            }
        }
        /// <summary>
        /// Copy runs before Delete, so the selected variables are exported while they still exist.
        /// DoDelete then clears the selection.
        /// </summary>
        private void DoCut(object sender, ExecutedRoutedEventArgs e) {
            this.DoCopy(sender, e);
            this.DoDelete(sender, e);
            e.Handled = true;
        }



        /// <summary>
        /// A variable whose name matches its Program POU is not copyable; the names are compared
        /// ignoring case under the current culture. The parent is cast directly, so a parent that
        /// is not an IAcfPouDefinition throws.
        /// </summary>
        private void QueryCopy(object sender, CanExecuteRoutedEventArgs e) {
            WbPouVariableInfo info = this.DataContext as WbPouVariableInfo;
            if (info != null) {
                ZalveLia.Acf.Control.IAcfVariable var = info.Variable;
                ZalveLia.Acf.Control.IAcfPouDefinition pou = (ZalveLia.Acf.Control.IAcfPouDefinition) var.ParentSymbolicElement;
                if (pou.Kind == ZalveLia.Acf.Control.AcfPouKind.Program &&
                    string.Equals(pou.Name, var.Name, StringComparison.CurrentCultureIgnoreCase)) {
                    e.CanExecute = false;
                } else {
                    ZalveLia.Acf.Core.DistributedComponents.IAcfPortFactory factory =
                        (ZalveLia.Acf.Core.DistributedComponents.IAcfPortFactory) ((IServiceProvider) info.Variable).GetService(typeof(ZalveLia.Acf.Core.DistributedComponents.IAcfPortFactory));
                    e.CanExecute = factory != null && this.IsEditable;
                }
            }
        }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void DoCopy(object sender, ExecutedRoutedEventArgs e) {
            WbPouVariableInfo info = (WbPouVariableInfo) this.DataContext;
            WbPouVariableCollectionInfo vars = info.Parent;
            ZalveLia.Acf.Core.DistributedComponents.IAcfPortFactory factory =
                (ZalveLia.Acf.Core.DistributedComponents.IAcfPortFactory) ((IServiceProvider) info.Variable).GetService(typeof(ZalveLia.Acf.Core.DistributedComponents.IAcfPortFactory));
            ZalveLia.Acf.Core.DistributedComponents.IAcfEnvelope envelope = factory.CreateEnvelope();
            using (ZalveLia.Acf.Core.DistributedComponents.IAcfExportSession session = factory.CreateExportSession(envelope)) {
                foreach (WbPouVariableInfo varinfo in vars.SelectedVariables) {
                    try {
                        session.Export(varinfo.Variable);
                    } catch (Exception ex) {
                        ZalveLia.Acf.Core.Shell.IAcfUIShell shell =
                            (ZalveLia.Acf.Core.Shell.IAcfUIShell) ((IServiceProvider) info.Variable).GetService(typeof(ZalveLia.Acf.Core.Shell.SAcfUIShell));
                        shell.ReportError(string.Empty, ex, this.GetType(), string.Empty);
                    }
                }
            }

            {
                // The clipboard format is taken from the IAcfEnvelope type, and it is set only
                // after the using block has disposed the export session.
                DataObject data = new DataObject(typeof(ZalveLia.Acf.Core.DistributedComponents.IAcfEnvelope), envelope);
                Clipboard.SetDataObject(data);
                e.Handled = true;
            }
        }



        /// <summary>
        /// As with QueryCut, CanExecute stays false unless the DataContext is a variable info.
        /// </summary>
        private void QueryDelete(object sender, CanExecuteRoutedEventArgs e) {
            if (this.DataContext is WbPouVariableInfo) {
                e.CanExecute = this.IsDeletable && this.IsEditable;
            }
        }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void DoDelete(object sender, ExecutedRoutedEventArgs e) {
            try {
                if (this.DataContext is WbPouVariableInfo) {
                    WbPouVariableInfo info = (WbPouVariableInfo) this.DataContext;
                    WbPouVariableCollectionInfo vars = info.Parent;
                    ZalveLia.Acf.Control.IAcfVariableCollectionProvider provider = ((ZalveLia.Acf.IAcfCollection) vars.Collection).Aggregator as ZalveLia.Acf.Control.IAcfVariableCollectionProvider;
                    if (provider != null) {
                        // The loop runs over an array snapshot, so it does not depend on
                        // SelectedVariables staying the same while variables are removed.
                        foreach (WbPouVariableInfo varinfo in vars.SelectedVariables.ToArray()) {
                            ZalveLia.Acf.Control.IAcfVariable var = varinfo.Variable;
                            provider.Variables.Remove(var);
                        }
                        // No variable must remain selected once the selected variables are deleted.
                        vars.SelectVariables(new WbPouVariableInfo[0]);
                    }
                } else {
                    // When the DataContext is not a variable info, the command is left unhandled
                    // so it can route to another element.
                    e.Handled = false;
                    return;
                }
            } catch (ZalveLia.Acf.Core.Authoring.AcfOperationCanceledByUserException) {
            } catch (Exception ex) {
                ZalveLia.Acf.Core.Shell.IAcfUIShell acfUIShell = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(ZalveLia.Acf.Core.Shell.SAcfUIShell)) as ZalveLia.Acf.Core.Shell.IAcfUIShell;
                if (acfUIShell != null) {
                    acfUIShell.ReportError(this.GetType().Assembly.FullName, ex, this.GetType(), string.Empty);
                }
            }
            e.Handled = true;
        }



        private WbPouVariableInfo VariableInfo {
            get { return this.DataContext as WbPouVariableInfo; }
        }
        /// <summary>
        /// True only when both the owning POU and the variable instance are editable, and false
        /// when there is no variable info.
        /// </summary>
        private bool IsEditable {
            get {
                if (this.VariableInfo == null) { return false; }
                return this.VariableInfo.Parent.PouInfo.IsEditable &&
                       this.VariableInfo.Instance.IsEditable;
            }
        }
        /// <summary>
        /// Needs the POU's parameter list to be enabled and the Instantiated flag to be set in the
        /// variable's status bits.
        /// </summary>
        private bool IsDeletable {
            get {
                if (this.VariableInfo == null) { return false; }
                return this.VariableInfo.Parent.PouInfo.IsParameterListEnable &&
                       (((ZalveLia.Acf.IAcfElement) this.VariableInfo.Instance.Variable).Status & ZalveLia.Acf.AcfElementStatus.Instantiated) == ZalveLia.Acf.AcfElementStatus.Instantiated;
            }
        }
#endregion

        /// <summary>
        /// The preview double-click is marked handled before the base call. As a result, handlers
        /// that skip handled events do not act on double clicks within this control.
        /// </summary>
        protected override void OnPreviewMouseDoubleClick(MouseButtonEventArgs e) {
            e.Handled = true;
            base.OnPreviewMouseDoubleClick(e);
        }

#region Commands Implementation
        private void DoSelect(object sender, ExecutedRoutedEventArgs e) {
            this.headeredContentControl.Focus();
        }



        /// <summary>
        /// The command is enabled only when the spy-list service is found and the variable's first
        /// owning IAcfPou is not a function, function block or operator. The event is always marked
        /// handled, including when the DataContext is not a variable info.
        /// </summary>
        private void AddSpyList_Query(object sender, CanExecuteRoutedEventArgs e) {
            var wbSpy = ((IServiceProvider) ZalveLia.Acf.Core.Shell.AcfShell.Shell).GetService(typeof(ZalveLia.Workbench.Aam.SpyList.SWbSpyListService)) as ZalveLia.Workbench.Aam.SpyList.IWbSpyListService;
           
            if (!(this.DataContext is WbPouVariableInfo)) {
                e.CanExecute = false;
            } else {
                var variableInfo = (WbPouVariableInfo) this.DataContext;
                e.CanExecute = wbSpy != null;

                var ownerPou = variableInfo.Variable.GetThreadElements<ZalveLia.Acf.Control.IAcfPou>().FirstOrDefault();
                if (ownerPou is ZalveLia.Acf.Control.Iec61131.IAcfFunction || ownerPou is ZalveLia.Acf.Control.Iec61131.IAcfFunctionBlock || ownerPou is ZalveLia.Acf.Control.IAcfOperator)
                {
                    e.CanExecute = false;
                }
            }
           
             e.Handled = true;
        }



        /// <summary>
        /// This relies on AddSpyList_Query having already checked that the service exists, because
        /// it casts directly. Only this variable is added, not the whole selection.
        /// </summary>
        private void AddSpyList_Executed(object sender, ExecutedRoutedEventArgs e) {
            var variableInfo = (WbPouVariableInfo) this.DataContext;
            var wbSpy = (ZalveLia.Workbench.Aam.SpyList.IWbSpyListService) ((IServiceProvider) ZalveLia.Acf.Core.Shell.AcfShell.Shell).GetService(typeof(ZalveLia.Workbench.Aam.SpyList.SWbSpyListService));
            wbSpy.AddToSpyListWindow(new[] {variableInfo.Variable});
            e.Handled = true;
        }
 


        private void DoMoveUp(object sender, ExecutedRoutedEventArgs e) {
            this.MoveFocus(FocusNavigationDirection.Up);
        }
        private void DoMoveDown(object sender, ExecutedRoutedEventArgs e) {
            this.MoveFocus(FocusNavigationDirection.Down);
        }
        private void DoMoveLeft(object sender, ExecutedRoutedEventArgs e) {
            this.MoveFocus(FocusNavigationDirection.Left);
        }
        private void DoMoveRight(object sender, ExecutedRoutedEventArgs e) {
            this.MoveFocus(FocusNavigationDirection.Right);
        }
        /// <summary>
        /// Focus moves from whichever element currently holds keyboard focus, which may be a child
        /// of this control. If no UIElement has focus, nothing happens.
        /// </summary>
        private void MoveFocus(FocusNavigationDirection direction) {
            TraversalRequest request = new TraversalRequest(direction);
            UIElement ele = Keyboard.FocusedElement as UIElement;
            if (ele != null) {
                ele.MoveFocus(request);
            }
        }
#endregion
    }
}
