/*
 * Asks the user to confirm every change of the StatusTypeCtrl selection from one item to another.
 * It then either commits the change to the bound source or resets the control from that source. A
 * flag marks the reset, so the selection change the reset causes is not taken for a new user
 * choice.
 */
using System.Windows;
using System.Windows.Controls;
using TORLELIX.CommonDialog;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.ViewModel;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for StatusInConfig.xaml
    /// </summary>
    public partial class StatusInConfig
    {
        /// <summary>
        /// Set just before UpdateTarget and cleared by the next SelectionChanged, which is the one
        /// raised by that reset.
        /// </summary>
        private bool isUpdateTargetInCode_;
        public StatusInConfig() :
            this(null)
        { }
        public StatusInConfig(FunctionBlockCtrl parentCtrl) :
            base(parentCtrl)
        {
            InitializeComponent();
        }

        private void StatusTypeCtrl_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdateTargetInCode_)
            {
                isUpdateTargetInCode_ = false;
            }
            else
            {
                //changed by cbx itself
                object newItem = null, oldItem = null;
                if (e.RemovedItems.Count > 0)
                {
                    oldItem = e.RemovedItems[0];
                }
                if (e.AddedItems.Count > 0)
                {
                    newItem = e.AddedItems[0];
                }
                // Items are compared by reference; a first selection from nothing, or a selection
                // cleared to nothing, is let through without a prompt.
                if (oldItem != newItem && oldItem != null && newItem != null)
                {
                    var expre = this.StatusTypeCtrl.GetBindingExpression(LabelCbxCompositorCtrl.SelectedValueProperty);
                    if (expre != null)
                    {
                        var result = CommonMessageBox.Show(SafetyLogicEditorViewRes.StatusInTypeChangeConfirmString, MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (result != MessageBoxResult.Yes)
                        {
                            //cancel chanage
                            isUpdateTargetInCode_ = true; //ignore the value change from src because undo the change
                            // Restoring the source value fires SelectionChanged again; the flag
                            // set above makes that call return without showing the prompt a second
                            // time.
                            expre.UpdateTarget();
                        }
                        else
                        {
                            //update source
                            expre.UpdateSource();
                        }
                    }
                }
            }
        }
    }
}
