/*
 * Confirms position-count changes made through PositionSettingCtrl. When a smaller value replaces
 * a larger one, the user is asked first, and the binding on its SelectedValue is then either
 * pushed to the source or reset from it. Larger values are pushed without asking.
 */
using System.Windows;
using System.Windows.Controls;

using TORLELIX.CommonDialog;
using TORLELIX.SLE.Globalization;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for ModeSelectionConfig.xaml
    /// </summary>
    public partial class ModeSelectionConfig
    {
        public ModeSelectionConfig() :
            this(null)
        { }

        public ModeSelectionConfig(FunctionBlockCtrl parentCtrl) :
            base(parentCtrl)
        {
            InitializeComponent();
        }

        private void PositionSettingCtrl_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var addedValue = default(int?);
            // Selection items are unboxed as int, so a list holding any other type would throw
            // here.
            if (e.AddedItems.Count > 0 )
            {
                addedValue = (int)e.AddedItems[0];
            }
            var removedValue = default(int?);
            if (e.RemovedItems.Count > 0 )
            {
                removedValue = (int)e.RemovedItems[0];
            }
            // Only a real switch from one value to another is handled; a first selection or a
            // cleared one lacks an old or new value and passes through.
            if (addedValue != null && removedValue != null)
            {
                var expre = this.PositionSettingCtrl.GetBindingExpression(LabelCbxCompositorCtrl.SelectedValueProperty);
                if (expre != null)
                {
                    MessageBoxResult result;
                    //when add value, do not confirm user
                    if (removedValue > addedValue)
                    {
                        // Reached when the new value is smaller, e.g. 4 replaced by 2; going from
                        // 2 to 4 skips this prompt.
                        result = CommonMessageBox.Show(SafetyLogicEditorViewRes.DeletePositionsConfirmString, MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        // Any answer other than Yes resets the control to the value still held by
                        // the source.
                        if (result != MessageBoxResult.Yes)
                        {
                            //cancel chanage
                            expre.UpdateTarget();
                        }
                        else
                        {
                            //update source
                            expre.UpdateSource();
                        }
                    }
                    else
                    {
                        // if no confirm, update src in any case, this method is called before update the property
                        expre.UpdateSource();
                    }
                }
            }
        }
    }
}
