/*
 * Shows one output terminal as a selector plus an input pin, both fed from the injected
 * OutputTerminalVM. A selection change, once SafetyLogicEditor is set and the view model has a
 * selected item, asks that editor to add another output terminal for the associated function
 * block. When the view model raises its delete event, the control unsubscribes and asks the editor
 * passed at construction to remove it.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using TORLELIX.SLE.ViewModel;
using TORLELIX.Logger;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for OutputTerminalCtrl.xaml
    /// </summary>
    public partial class OutputTerminalCtrl : UserControl
    {

        private SafetyEditorVM editorVM_;
        private TerminalVMBase vm_;
        private FBInputPinCtrl InputPinCtrl { get { return inputPinCtrl; } }
        private SafetyEditorCtrl Editor { get; set; }
        /// <summary>
        /// Looked up from vm_'s parent on first use and cached. If the parent is not a
        /// SafetyEditorVM, the result stays null and the lookup repeats next time.
        /// </summary>
        private SafetyEditorVM EditorVM { get { return editorVM_ ?? (editorVM_ = vm_.VMParent as SafetyEditorVM); } }

        public OutputTerminalCtrl()
        {
            InitializeComponent();
            // The handler is added on the inner combo box itself, after InitializeComponent has
            // created it.
            outputSelectorCtrl.ioComboBox.AddHandler(System.Windows.Controls.Primitives.Selector.SelectionChangedEvent, new SelectionChangedEventHandler(OnSelectionChanged));
        }

        public OutputTerminalCtrl(OutputTerminalVM vm, SafetyEditorCtrl editorCtrl) : this()
        {
            InjectDependencies(vm);
            this.Editor = editorCtrl;
        }

        public void InjectDependencies(OutputTerminalVM vm)
        {
            this.vm_ = vm;
            this.DataContext = vm;
            this.vm_.DeleteEvent += OnOutputTerminalVMDeleted;
            this.outputSelectorCtrl.InjectDependencies(vm);
            this.InputPinCtrl.InjectDependencies(vm.PinVM);
        }

        public FunctionBlockCtrl AssociatedFBCtrl { get; set; }

        public void OnSelected()
        { 
            this.InputPinCtrl.OnSelected();
        }

        public void UpdateAnchorPoint(SafetyEditorCtrl safetyEditorCtrl)
        {
            this.InputPinCtrl.UpdateAnchorPoint(safetyEditorCtrl);
        }
        #region Private Members
        public SafetyEditorCtrl SafetyLogicEditor {
            get;set;      
        }

        /// <summary>
        /// With vm_ unset the check is skipped and the terminal is still added. With vm_ set but
        /// SelectedItem null, nothing happens.
        /// </summary>
        void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(SafetyLogicEditor != null)
            {
                bool dontProceed = false;
                if(vm_ != null)
                    dontProceed = (vm_.SelectedItem == null);
                if(!dontProceed)
                   SafetyLogicEditor.AddAdditionalOutputTerminal(inputPinCtrl, AssociatedFBCtrl);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        { 
            UpdateAnchorPoint(Editor);
        }

        /// <summary>
        /// Marks the event handled so the click stops here instead of bubbling up to parent
        /// elements.
        /// </summary>
        private void UserControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            EditorVM.SelectedVM = vm_;
            e.Handled = true;
        }

        /// <summary>
        /// Unsubscribing drops the view model's reference to this control. Without Editor, only
        /// that step runs.
        /// </summary>
        private void OnOutputTerminalVMDeleted(VMBase sender)
        {
            if (vm_ != null)
            {
                vm_.DeleteEvent -= this.OnOutputTerminalVMDeleted;
            }

            if (Editor != null)
            {
                Editor.RemoveTerminalIOConfig(this);
            }
        }
        #endregion

        }
}
