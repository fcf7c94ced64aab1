/*
 * Override-settings panel for a function block that wires its two test-source terminal selectors
 * by hand. The constructor subscribes to the drop-down events of each selector's inner combo box.
 * InjectDependencies first lets the base handle the view model, then binds each combo box's
 * SelectedValue two-way to OverrideVm.TestSourceA or OverrideVm.TestSourceB through a
 * byte-to-terminal converter. Opening a list asks the IO view model to update item status for that
 * test source, and closing either list updates input/output item status. These handlers do nothing
 * unless the stored view model is an SMFParamsConfigVM.
 */
using TORLELIX.CustomControls;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.ViewModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// OverrideSettingsCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class OverrideSettingsCtrl : ParamsConfigUIBase
    {
        #region ---------------------------Constructor------------------------
        public OverrideSettingsCtrl() : this(null)
        {
        }
        public OverrideSettingsCtrl(FunctionBlockCtrl parentCtrl)
            : base(parentCtrl)
        {
            InitializeComponent();
            // Handlers are attached before any view model exists; they read vm_ only when a
            // drop-down fires, so they see whichever view model was injected by then.
            SubscribeComboboxEvents();
        }
        #endregion
        #region ---------------------ParamsConfigUIBase Override---------------------
        /// <summary>
        /// We need to explicitely set databinding for terminal SelectorCtrls which
        /// have multiple comboboxes(for each type of terminal) -- 
        /// We actually are unable to choose always the right combobox from the three which either contains the SelectedItem or maybe null sometimes.
        /// And then create a new binding with a right combobox
        /// </summary>
        /// <param name="vm"></param>
        public override void InjectDependencies(FBParamsConfigVMBase vm)
        {
            base.InjectDependencies(vm);
            // The bindings read vm_.EditorVM, so they can only be built after the base call.
            SetDataBindingsExplicitely();
        }
        #endregion
        private void SetDataBindingsExplicitely()
        {
            SetDataBindingForTestSourceComboBox("OverrideVm.TestSourceA", this.TestSourceAComboBox.ioComboBox);
            SetDataBindingForTestSourceComboBox("OverrideVm.TestSourceB", this.TestSourceBComboBox.ioComboBox);
        }        
        /// <summary>
        /// The binding sets no Source, so the path resolves against the combo box's inherited
        /// DataContext; calling SetBinding again replaces the previous binding on SelectedValue
        /// instead of adding a second one.
        /// </summary>
        private void SetDataBindingForTestSourceComboBox(string bindingPathName, ComboBox bindingTarget)
        {
            var binding = new Binding();
            binding.Path = new PropertyPath(bindingPathName);
            binding.Mode = BindingMode.TwoWay;
            binding.Converter = new TORLELIX.SLE.View.ByteToTerminalItemConverter();
            // Relies on vm_ being set, which is why this is reached only from InjectDependencies
            // after the base call.
            binding.ConverterParameter = vm_.EditorVM;
            bindingTarget.SetBinding(ComboBox.SelectedValueProperty, binding);
        }

        private void SubscribeComboboxEvents()
        {
            this.TestSourceAComboBox.ioComboBox.DropDownOpened += TestSourceAComboBox_DropDownOpened;
            this.TestSourceAComboBox.ioComboBox.DropDownClosed += TestSourceComboBox_DropDownClosed;
            this.TestSourceBComboBox.ioComboBox.DropDownOpened += TestSourceBComboBox_DropDownOpened;
            this.TestSourceBComboBox.ioComboBox.DropDownClosed += TestSourceComboBox_DropDownClosed;
        }

        /// <summary>
        /// Shared by both selectors: closing either list re-evaluates input/output item status as a
        /// whole, whichever source was changed.
        /// </summary>
        void TestSourceComboBox_DropDownClosed(object sender, EventArgs e)
        {
            var vm = this.vm_ as SMFParamsConfigVM;
            if (vm != null)
            {
                vm.IOVM.UpdateItemStatusForInputOrOutput();
            }
        }

        void TestSourceAComboBox_DropDownOpened(object sender, EventArgs e)
        {
            TestSourceComboBoxOpened(this.TestSourceAComboBox);
        }

        void TestSourceBComboBox_DropDownOpened(object sender, EventArgs e)
        {
            TestSourceComboBoxOpened(this.TestSourceBComboBox);
        }

        private void TestSourceComboBoxOpened(MultiFunctionTerminalSelectorCtrl ctrl)
        {
            // Requires vm_ to be injected before a list can be opened; the parent view model is
            // only checked for being a FunctionBlockVM and is not used otherwise.
            var vm = this.vm_.VMParent as FunctionBlockVM;
            if (ctrl != null && vm != null)
            {
                var fbvm = this.vm_ as SMFParamsConfigVM;
                if (fbvm != null)
                {
                    // The last argument is always false here, while TestSourcesConfigCtrl computes
                    // it from the function block type.
                    fbvm.IOVM.UpdateItemStatusForTestSource(ctrl.SelectorType,
                        ctrl.ioComboBox.SelectedItem as EmbeddedTerminalItemVM, false);
                }
            }
        }
    }
}
