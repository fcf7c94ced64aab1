/*
 * Hosts the safety logic editor. A SafetyEditorCtrl is built in code and placed in the workspace
 * grid, and its function-group and highlight events are re-raised through this control's own
 * events. The data manager is fetched lazily from the service provider and reports uploaded safety
 * configs. Each upload removes the editor control and builds a fresh one on the UI thread. Keys
 * map Delete, Backspace, Escape and F2 to actions on the editor's selected view model, and toolbox
 * picks add a function block to the highlighted target. CleanUp detaches the data manager, editor
 * and Loaded handlers that this control attached.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TORLELIX.Logger;
using TORLELIX.SLE.Interfaces;
using TORLELIX.ServicesProvider;
using TORLELIX.SLE.ViewModel;
using TORLELIX.Utility;
using Button = System.Windows.Controls.Button;
using Point = System.Windows.Point;
using TORLELIX.ContextHelper;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for SafetyEditorWorkspace.xaml
    /// </summary>
    public partial class SafetyEditorWorkspace : UserControl, ISafetyEditorWorkspace
    {
        #region Members

        /// <summary>
        /// Current editor control; RedrawnEditor replaces it, so callers should read the
        /// SafetyEditorCtrl property each time instead of keeping an old reference.
        /// </summary>
        private SafetyEditorCtrl safetyEditorCtrl_;
        /// <summary>
        /// Cache for the DataMgr property, filled on first successful lookup.
        /// </summary>
        private ISLEDataManager dataMgr_;
        #endregion
        #region Events

        public event EventHandler<FunctionGroupSelectionChangedEventArgs> OnFunctionGroupSelectionChanged;
        public event EventHandler<HighlightTargetChangedEventArgs> HighlightTargetChangedEvent;
        #endregion

        #region Public Member(Read-Only)
        public SafetyEditorCtrl SafetyEditorCtrl
        {
            get { return safetyEditorCtrl_; }
        }
        #endregion
        #region Constants
        /// <summary>
        /// Grid row that CreateAndInitializeEditorCtrl puts every new editor control in.
        /// </summary>
        private readonly int SafetyEditorCtrlRowIndex = 1;
        /// <summary>
        /// Width, in device-independent units, given to every newly built editor control.
        /// </summary>
        private readonly int SafetyEditorCtrlDefaultWidth = 1424;

        
        #endregion

        #region Constructors
        public SafetyEditorWorkspace()
        {
            InitializeComponent();

            // Removing the handler before adding it keeps it from being attached twice; DataMgr is
            // null when the provider returns nothing of type ISLEDataManager, and then uploads
            // never trigger a redraw.
            if (DataMgr != null)
            {
                DataMgr.SafetyConfigUploaded -= dataMgr_SafetyConfigUploaded;
                DataMgr.SafetyConfigUploaded += dataMgr_SafetyConfigUploaded;
            }
               

            // Must run after InitializeComponent, because building the editor uses the header and
            // grid defined in XAML.
            safetyEditorCtrl_ = CreateAndInitializeEditorCtrl();
            Loaded += SafetyEditorWorkspace_Loaded;
        }

        /// <summary>
        /// On load, replays the editor's current highlight through HighlightTargetChangedEvent,
        /// with this control as sender, so listeners attached after construction learn the starting
        /// target; nothing is raised when no target is highlighted.
        /// </summary>
        private void SafetyEditorWorkspace_Loaded(object sender, RoutedEventArgs e)
        {
            if (safetyEditorCtrl_ != null)
            {
                var highlightedTarget = safetyEditorCtrl_.HighlightedTarget;
                if (highlightedTarget != null)
                {
                    safetyEditorCtrl_HighlightTargetChanged(this, new HighlightTargetChangedEventArgs(SafetyEditorCtrl.HighlightTargetChangedEvent, this,
                        highlightedTarget.SafetyFunctionTag, highlightedTarget.InstanceIndex));
                }
            }
        }

        void dataMgr_SafetyConfigUploaded(object sender, EventArgs e)
        {
            RedrawnEditor();
        }

        /// <summary>
        /// Lazily resolves the data manager; while the lookup yields null, each access tries again.
        /// </summary>
        private ISLEDataManager DataMgr
        {
            get
            {
                if (dataMgr_ == null)
                    dataMgr_ =
                        GsrServicesProvider.Instance.GetServiceProvider(typeof (ISLEDataManager)) as ISLEDataManager;
                return dataMgr_;
            }
        }


        /// <summary>
        /// Re-raises the editor's event with the original sender, only when someone is subscribed.
        /// </summary>
        private void safetyEditorCtrl_FunctionGroupSelectionChanged(object sender, FunctionGroupSelectionChangedEventArgs e)
        {
            if (OnFunctionGroupSelectionChanged != null)
            {
                OnFunctionGroupSelectionChanged(sender, e);
            }
        }

        private void safetyEditorCtrl_HighlightTargetChanged(object sender, HighlightTargetChangedEventArgs e)
        {
            if (HighlightTargetChangedEvent != null)
            {
                HighlightTargetChangedEvent(sender, e);
            }
        }
        #endregion Constructors

        #region ISLEWorkspace Methods
        /// <summary>
        /// Returns true only after a block is added: the item must be non-null, a target must be
        /// highlighted, the item must accept that target's safety function tag, and creating the
        /// item for the tag must succeed. Any failed check returns false and leaves the editor
        /// unchanged.
        /// </summary>
        public bool OnToolboxItemPicked(ToolboxItemData data)
        {
            var highlightedTarget = safetyEditorCtrl_.HighlightedTarget;
            if (data != null && highlightedTarget != null && data.CanDroppedOn(highlightedTarget.SafetyFunctionTag))
            {
                ToolboxItemData createdFbItemData = ToolboxItemData.CreateToolboxItem(highlightedTarget.SafetyFunctionTag, data);
                if (createdFbItemData != null)
                {
                    safetyEditorCtrl_.AddFBOnHighlightTarget(createdFbItemData);
                    return true;
                }                
            }
                
            return false;
        }
       
        #endregion
        #region WPF Events

        /// <summary>
        /// All keys are ignored while editing is disabled; focus is taken before and after handling
        /// so later keys keep reaching this control.
        /// </summary>
        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (!safetyEditorCtrl_.EditorVM.IsEditEnabled)
                return;
            Focus();
            if (e.Key == Key.Delete)
            {
                if (safetyEditorCtrl_.EditorVM.SelectedVM != null)
                {
                    // Delete on a terminal only clears its value; the terminal itself stays.
                    if (safetyEditorCtrl_.EditorVM.SelectedVM is TerminalVMBase)
                    {
                        var terminalVm = safetyEditorCtrl_.EditorVM.SelectedVM as TerminalVMBase;
                        terminalVm.ClearValue();
                    }
                    else
                    {
                        // The alias is captured before Delete runs and, when not blank, is passed
                        // afterwards to ChangeFbValidationStatusAsRemoveName; selections that are
                        // not function blocks are deleted without that update.
                        string name = string.Empty;
                        var fbVM = safetyEditorCtrl_.EditorVM.SelectedVM as FunctionBlockVM;
                        if (fbVM != null)
                        {
                            name = fbVM.Alias;
                        }
                        safetyEditorCtrl_.EditorVM.SelectedVM.Delete();
                        if (!string.IsNullOrWhiteSpace(name))
                        {
                            safetyEditorCtrl_.EditorVM.ChangeFbValidationStatusAsRemoveName(name);
                        }

                    }
                }
                
            }

            else if (e.Key == Key.Back)
            {
                // Backspace acts only on terminals; any other selection is left as is.
                if (safetyEditorCtrl_.EditorVM.SelectedVM is TerminalVMBase)
                {
                    var terminalVm = safetyEditorCtrl_.EditorVM.SelectedVM as TerminalVMBase;
                    terminalVm.ClearValue();
                }
            }

            else if (e.Key == Key.Escape)
            {
                // Escape drops both the selection and any pins still pending.
                safetyEditorCtrl_.EditorVM.SelectedVM = null;
                safetyEditorCtrl_.EditorVM.ClearPendingPins();
            }

            else if (e.Key == Key.F2)
            {
                // F2 renames only function blocks; other selections are ignored.
                var fbVM = safetyEditorCtrl_.EditorVM.SelectedVM as FunctionBlockVM;
                if (fbVM != null)
                {
                    fbVM.Rename();
                }
            }
            Focus();
        }
        #endregion

        /// <summary>
        /// A mouse-up on the canvas scroll area clears the selection and switches context help to
        /// the safety logic editor topic.
        /// </summary>
        private void canvasPaneScrollViewer_MouseUp(object sender, MouseButtonEventArgs e)
        {
            safetyEditorCtrl_.EditorVM.SelectedVM = null;
            TORLELIX.ContextHelper.GSRContextHelper.SetHelpKeyword(HelpKeywords.SafetyLogicEditor);         
        }

        /// <summary>
        /// Builds a new editor, gives its header view model to the XAML header, adds it to the grid
        /// at the editor row, pins it top-left at the default width and attaches the forwarding
        /// handlers; the caller must store the returned control.
        /// </summary>
        private SafetyEditorCtrl CreateAndInitializeEditorCtrl()
        {
            //Create EditorCtrl dynamically to make sure the binding will failed when an invalid path is set in EditorCtrl.xaml
            // Previously generated EditorCtrl through XAML, but when an invalid path set in xaml, this will not cause exception 
            // and will cannot get alert from error list.
            var newEditorCtrl = new SafetyEditorCtrl();

            //header
            safetyEditorHeader.InjectDependencies(newEditorCtrl.EditorVM.HeaderVM);
            LogicEditorWorkspaceGrid.Children.Add(newEditorCtrl);
            Grid.SetRow(newEditorCtrl, SafetyEditorCtrlRowIndex);

            //others
            newEditorCtrl.Name = "SafetyEditorCtrl";
            newEditorCtrl.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            newEditorCtrl.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            newEditorCtrl.Width = SafetyEditorCtrlDefaultWidth;
            

            newEditorCtrl.FunctionGroupSelectionChanged += safetyEditorCtrl_FunctionGroupSelectionChanged;

            newEditorCtrl.HighlightTargetChanged += safetyEditorCtrl_HighlightTargetChanged;
            

            return newEditorCtrl;
        }

        #region ISafetyEditorWorkspace
        /// <summary>
        /// Runs synchronously on the control's dispatcher, blocking the caller until done, so it
        /// can be called from any thread. The old editor leaves the grid and is cleaned up before
        /// its replacement is built and drawn.
        /// </summary>
        public void RedrawnEditor()
        {
            this.Dispatcher.Invoke((Action) (() =>
            {
                LogicEditorWorkspaceGrid.Children.Remove(safetyEditorCtrl_);

                safetyEditorCtrl_.CleanUp();
                safetyEditorCtrl_ = null;
                safetyEditorCtrl_ = CreateAndInitializeEditorCtrl();
                safetyEditorCtrl_.RedrawEditor();
            }));
        }

        /// <summary>
        /// Each handler attached elsewhere in this class is detached here; the editor part is
        /// skipped when no editor exists.
        /// </summary>
        public void CleanUp()
        {
            if (DataMgr != null)
                DataMgr.SafetyConfigUploaded -= dataMgr_SafetyConfigUploaded;
            if (safetyEditorCtrl_ != null)
            {
                safetyEditorCtrl_.FunctionGroupSelectionChanged -= safetyEditorCtrl_FunctionGroupSelectionChanged;
                safetyEditorCtrl_.HighlightTargetChanged -= safetyEditorCtrl_HighlightTargetChanged;
            }
            Loaded -= SafetyEditorWorkspace_Loaded;
        }
        #endregion
    }
}
