using System;
using System.Windows;
using System.Windows.Controls;


using TORLELIX.SLE.Globalization;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for LockControlConfig.xaml
    /// </summary>
    public partial class LockControlConfig
    {
        /// <summary>
        /// This overload creates the control without a parent function block.
        /// </summary>
        public LockControlConfig() :
            base(null)
        {
            InitializeComponent();
        }
        public LockControlConfig(FunctionBlockCtrl parentCtrl) :
            base(parentCtrl)
        {
            InitializeComponent();
        }
        /// <summary>
        /// Refreshes the feedback list each time the drop-down opens, so the sources are current
        /// when shown.
        /// </summary>
        private void FeedbackComboBox_DropDownOpened(object sender, EventArgs e)
        {
            UpdateBindingTarget(FeedbackComboBox);
        }
    }
}
