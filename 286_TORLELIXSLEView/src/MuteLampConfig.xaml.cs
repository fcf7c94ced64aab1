/*
 * Mute lamp parameter panel that calls the base UpdateBindingTarget on the mute function selector
 * each time its inner combo box drop-down opens.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TORLELIX.SLE.ViewModel;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for MuteLampConfig.xaml
    /// </summary>
    public partial class MuteLampConfig : ParamsConfigUIBase
    {
        public MuteLampConfig()
            : this(null)
        {
        }

        public MuteLampConfig(FunctionBlockCtrl parentCtrl)
            : base(parentCtrl)
        {
            InitializeComponent();

            // InitializeComponent above creates MuteFuncComboBox, so this subscription has to
            // follow it.
            MuteFuncComboBox.ioComboBox.DropDownOpened += new EventHandler(MuteComboBox_DropDownOpened);

        }

        private void MuteComboBox_DropDownOpened(object sender, EventArgs e)
        {
            UpdateBindingTarget(MuteFuncComboBox);
        }
    }
}
