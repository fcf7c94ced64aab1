/*
 * View for one connection line in the safety editor, bound to a ConnectLineVM. The constructor
 * loads the XAML, makes the view model the DataContext, subscribes to its DeleteEvent and stores
 * the editor control. When the view model raises that event, the line unsubscribes, removes itself
 * from the editor's drawing canvas and asks the editor view model to update the branch point of
 * the line's output. A mouse-up on the line makes it the editor's selection.
 */
using TORLELIX.SLE.ViewModel;
using System.Windows;
using System.Windows.Input;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for ConnectLine.xaml
    /// </summary>
    public partial class ConnectLine 
    {
        private ConnectLineVM vm_;
        private SafetyEditorVM editorVM_;

        /// <summary>
        /// Chained by the public constructor so the XAML exists before the view model is wired.
        /// </summary>
        private ConnectLine()
        {
            InitializeComponent();
        }

        public ConnectLine(ConnectLineVM vmConnectLine1, SafetyEditorCtrl editorCtrl)
            : this()
        {
            InjectDependencies(vmConnectLine1);

            EditorCtrl = editorCtrl;
        }

        private SafetyEditorCtrl EditorCtrl { get; set; }

        /// <summary>
        /// Looked up lazily from the view model's parent and cached; stays null if that parent is
        /// not a SafetyEditorVM.
        /// </summary>
        private SafetyEditorVM EditorVM
        {
            get
            {
                if (editorVM_ == null)
                {
                    editorVM_ = vm_.VMParent as SafetyEditorVM;
                }

                return editorVM_;
            }
        }
        private void InjectDependencies(ConnectLineVM vmConnectLine1)
        {
            DataContext = vmConnectLine1;

            vm_ = vmConnectLine1;
            vm_.DeleteEvent += ConnectLineVM_DeleteConnectLineEvent;
        }
        /// <summary>
        /// Unsubscribes before doing anything else, so a repeated delete event does not run this
        /// cleanup a second time.
        /// </summary>
        public void ConnectLineVM_DeleteConnectLineEvent(VMBase sender)
        {
            if (vm_ != null)
            {
                vm_.DeleteEvent -= ConnectLineVM_DeleteConnectLineEvent;
            }

            if (EditorCtrl != null)
            {
                EditorCtrl.drawingCanvas.Children.Remove(this);
            }

            if (vm_ != null)
            {
                EditorVM.UpdateBranchPoint(vm_.VMOutput);
            }
        }

        private void Grid_MouseButtonUp(object sender, MouseButtonEventArgs e)
        {
            EditorVM.SelectedVM = vm_;
            // Only a right-click on an editable line keeps bubbling; every other button is
            // consumed here.
            if (e.ChangedButton != MouseButton.Right || !vm_.IsEditEnabled)
            {
                e.Handled = true;
            }
        }
    }
}
