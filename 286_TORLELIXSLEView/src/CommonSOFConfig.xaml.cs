/*
 * Parameter panel for a function block that calls the base UpdateBindingTarget on a selector each
 * time its drop-down opens, for the reset-input selector and, through a second handler, the
 * feedback selector.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TORLELIX.SLE.ViewModel;
using TORLELIX.ServicesProvider;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for CommonSOFConfig.xaml
    /// </summary>
    public partial class CommonSOFConfig : ParamsConfigUIBase
    {
        public CommonSOFConfig()
            : this(null)
        { 
        }

        public CommonSOFConfig(FunctionBlockCtrl parentCtrl)
            : base(parentCtrl)
        {
            // Must run before the handler below is attached, because it creates ResetInputComboBox
            // and its inner ioComboBox.
            InitializeComponent();

            // Add Event Handlers
            ResetInputComboBox.ioComboBox.DropDownOpened += ResetInputComBoxBox_DropDownOpened;
        }

        private void FeedbackComboBox_DropDownOpened(object sender, EventArgs e)
        {
            UpdateBindingTarget(FeedbackComboBox);
        }

        private void ResetInputComBoxBox_DropDownOpened(object sender, EventArgs e)
        {
            UpdateBindingTarget(ResetInputComboBox);
        }
    }
}
