/*
 * A user control for one input terminal: it shows the terminal's input selector and output pin,
 * and changes which terminal items can be picked while the selector's drop-down is open. The
 * InputTerminalVM arrives through InjectDependencies, which makes it the DataContext, hooks its
 * delete event and passes it to the selector and the pin. Opening the drop-down marks in-use items
 * unavailable, and closing it makes them available again, so the two handlers work as a pair.
 * Picking an item for the two status-input block types named in ConstDefines asks
 * SafetyLogicEditor to add another input terminal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.ViewModel;

namespace TORLELIX.SLE.View
{
    public partial class InputTerminalCtrl : UserControl
    {
        #region Selection Handling

        /// <summary>
        /// Filled on the first read of EditorVM and kept after that.
        /// </summary>
        private SafetyEditorVM editorVM_;
        /// <summary>
        /// Items hidden when a status-type drop-down opened, kept so the close handler can make
        /// them available again; rebuilt on each such opening.
        /// </summary>
        private List<TerminalItemVM> formerSelectedItems_;

        #region Private Interface

        private TerminalVMBase vm_;

        private FBOutputPinCtrl OutputPinCtrl
        {
            get
            {
                return outputPinCtrl;
            }
        }

        private SafetyEditorCtrl Editor
        {
            get;
            set;
        }

        /// <summary>
        /// Resolved from the view model's parent on first access, so vm_ must be set before the
        /// first read.
        /// </summary>
        private SafetyEditorVM EditorVM
        {
            get
            {
                if (null == editorVM_)
                {
                    editorVM_ = vm_.VMParent as SafetyEditorVM;
                }
                return editorVM_;
            }
        }
        #endregion

        #region Constructors
        public InputTerminalCtrl()
        {
            InitializeComponent();
            // Hooked on the inner combo box so availability is adjusted around each drop-down and
            // selection changes reach OnSelectionChanged.
            this.inputsSelectorCtrl.ioComboBox.DropDownOpened += IoComboBoxOnDropDownOpened;
            this.inputsSelectorCtrl.ioComboBox.DropDownClosed += IoComboBoxOnDropDownClosed;
            this.inputsSelectorCtrl.ioComboBox.AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler(OnSelectionChanged));
        }

        #endregion

        #endregion

        /// <summary>
        /// Read only by OnSelectionChanged; separate from Editor, which the two-argument
        /// constructor sets.
        /// </summary>
        public SafetyEditorCtrl SafetyLogicEditor { get; set; }

        public FunctionBlockCtrl AssociatedFBCtrl { get; set; }

        #region Private Interface
        /// <summary>
        /// Acts only when SafetyLogicEditor and vm_ are set, the connected block has one of the two
        /// status-input types, and an item is selected; then the editor adds a terminal for that
        /// block's InstanceID.
        /// </summary>
        void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((null != SafetyLogicEditor) && (null != vm_))
            {
                FunctionBlockVM fbvm;
                try
                {
                    // Any exception while reading ConnectedFBVM counts as no connected block.
                    fbvm = vm_.ConnectedFBVM;
                }
                catch
                {
                    fbvm = null;
                }

                if ((null == fbvm) || ((fbvm.Type != ConstDefines.SmfSofFaultsPresetStatusInTypeId) && (fbvm.Type != ConstDefines.SofResetRequiredStatusInTypeId)))
                {
                    return;
                }

                bool isNoConnection = (null == vm_.SelectedItem);

                if (!isNoConnection)
                {
                    SafetyLogicEditor.AddAdditionalInputTerminal(fbvm.InstanceID);
                }
            }
        }
        /// <summary>
        /// For status-type inputs, hides the items the connected SMFFunctionBlockVM already uses
        /// and remembers them; for other inputs the view model handles reuse availability itself.
        /// </summary>
        private void IoComboBoxOnDropDownOpened(object sender, EventArgs eventArgs)
        {
            InputTerminalVM inputTerminalVM = vm_ as InputTerminalVM;
            if (null != inputTerminalVM)
            {
                // Either flag bit is enough, since InputTerminalTypes can carry several flags at
                // once.
                if (((inputTerminalVM.InputTerminalTypes & SMFInputTerminalType.SMFStatus) == SMFInputTerminalType.SMFStatus)
                || ((inputTerminalVM.InputTerminalTypes & SMFInputTerminalType.SOFStatus) == SMFInputTerminalType.SOFStatus))
                {
                    // If the connected block is not an SMFFunctionBlockVM the list stays empty, so
                    // closing restores nothing.
                    formerSelectedItems_ = new List<TerminalItemVM>();
                    SMFFunctionBlockVM smfFbVm = vm_.ConnectedFBVM as SMFFunctionBlockVM;
                    if (null != smfFbVm)
                    {
                        // Only the first SMF status item whose Number equals the block's
                        // InstanceID is hidden; break stops after it.
                        foreach (TerminalItemVM terminalItemVM in vm_.TerminalList.Cast<TerminalItemVM>().Where(terminal => 
                            ((terminal is SMFStatusTerminalItemVM) && (terminal.Number == smfFbVm.InstanceID))))
                        {
                            terminalItemVM.Available = false;
                            formerSelectedItems_.Add(terminalItemVM);
                            break;
                        }

                        FunctionBlockTerminalInformation info = smfFbVm.GetInputInformation();

                        // Each item is checked against every terminal in the block's input
                        // information; a match needs the same Source and a number that lines up
                        // once the source's offset is added.
                        foreach (TerminalItemVM terminm in vm_.TerminalList.Cast<TerminalItemVM>())
                        {
                            for (int i = 0; i < info.TerminalsCount; ++i)
                            {
                                IOInformation ioinfo = info.GetIOInformation(i);
                                if (terminm.Source == ioinfo.IOTerminalSource)
                                {
                                    // Example: with an offset of 8, an item with Number 3 matches
                                    // a block terminal whose TerminalNumber is 11.
                                    byte offset = (terminm.Source == IOSource.SOFStatus) ? StatusInSMFParams.SofInputTerminalOffset : StatusInSMFParams.SmfInputTerminalOffset;

                                    if ((terminm.Number + offset) == ioinfo.TerminalNumber)
                                    {
                                        terminm.Available = false;
                                        formerSelectedItems_.Add(terminm);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Undone by RestoreItemAvailableStateForReuse when the drop-down closes.
                    vm_.UpdateItemAvailableStateForReuse();
                }
            }
        }

        private void IoComboBoxOnDropDownClosed(object sender, EventArgs eventArgs)
        {

            InputTerminalVM inputTerminalVM = vm_ as InputTerminalVM;
            if (null != inputTerminalVM)
            {
                if (((inputTerminalVM.InputTerminalTypes & SMFInputTerminalType.SMFStatus) == SMFInputTerminalType.SMFStatus)
                || ((inputTerminalVM.InputTerminalTypes & SMFInputTerminalType.SOFStatus) == SMFInputTerminalType.SOFStatus))
                {
                    // Null until a status-type drop-down has opened; every remembered item is set
                    // available, whatever state it had before opening.
                    if (null != formerSelectedItems_)
                    {
                        foreach (TerminalItemVM smfStatusTerminalItemVM in formerSelectedItems_)
                        {
                            smfStatusTerminalItemVM.Available = true;
                        }
                    }
                }
                else
                {
                    vm_.RestoreItemAvailableStateForReuse();
                }
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Chains to the parameterless constructor so the components and combo box handlers exist
        /// before the view model is injected.
        /// </summary>
        public InputTerminalCtrl(InputTerminalVM inputTerminalVM, SafetyEditorCtrl editorCtrl) : this()
        {
            InjectDependencies(inputTerminalVM);
            Editor = editorCtrl;
        }
        #endregion

        #region Public Interface

        /// <summary>
        /// Sets vm_, which the handlers and EditorVM read; the pin receives vm.PinVM rather than
        /// the terminal view model itself.
        /// </summary>
        public void InjectDependencies(InputTerminalVM vm)
        {
            vm_ = vm;
            this.DataContext = vm;

            // We need to know if this is deleted so we can clean up.
            vm_.DeleteEvent += OnInputTerminalVMDeleted;

            inputsSelectorCtrl.InjectDependencies(vm);
            OutputPinCtrl.InjectDependencies(vm.PinVM);
        }

        public void OnSelected()
        {
            OutputPinCtrl.OnSelected();
        }

        public void UpdateAnchorPoint(SafetyEditorCtrl safetyEditorCtrl)
        {
            OutputPinCtrl.UpdateAnchorPoint(safetyEditorCtrl);
        }


        #endregion

        #region Event Handlers

        /// <summary>
        /// Uses the editor given to the two-argument constructor; after the parameterless
        /// constructor Editor stays null and that null is passed on.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateAnchorPoint(Editor);
        }

        /// <summary>
        /// Makes this terminal the editor's selected view model and marks the click handled so
        /// parent elements do not also react to it.
        /// </summary>
        private void UserControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            EditorVM.SelectedVM = vm_;
            e.Handled = true;
        }

        /// <summary>
        /// We need this to cleanup when an Input Terminal is being deleted.
        /// </summary>
        private void OnInputTerminalVMDeleted(VMBase sender)
        {
            // Unsubscribes first, so the deleted view model no longer holds this control through
            // its event, then has the editor drop this control's IO configuration.
            if (null != vm_)
            {
                vm_.DeleteEvent -= OnInputTerminalVMDeleted;
            }


            if (null != Editor)
            {
                Editor.RemoveTerminalIOConfig(this);
            }
        }

        #endregion
    }
}
