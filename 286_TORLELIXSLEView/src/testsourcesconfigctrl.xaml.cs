/*
 * Panel for choosing three test sources, A, B and C, each through a terminal selector whose inner
 * combo box is bound in code. The constructor attaches drop-down handlers. InjectDependencies lets
 * the base handle the view model, then binds each combo box's SelectedValue two-way to
 * TestSourceA, TestSourceB or TestSourceC through a byte-to-terminal converter that receives the
 * editor view model. Opening a list updates item status for that source, and closing any list
 * updates input/output item status. Both go through the IO view model of an SMFParamsConfigVM.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TORLELIX.SLE.ViewModel;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// TestSourcesConfigCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class TestSourcesConfigCtrl : ParamsConfigUIBase
    {
        #region ---------------------------Constructor------------------------
        public TestSourcesConfigCtrl(): this(null)
        {
        }
        public TestSourcesConfigCtrl(FunctionBlockCtrl parentCtrl)
            : base(parentCtrl)
        {
            InitializeComponent();
            // Subscribing here attaches each handler once per instance, independent of how often a
            // view model is injected.
            SubscribeComboboxEvents();            
        }
        #endregion

        private void SetDataBindingsExplicitely()
        {           
            // These paths name properties directly, unlike OverrideSettingsCtrl, whose paths go
            // through OverrideVm.
            SetDataBindingForTestSourceComboBox("TestSourceA", this.TestSourceAComboBox.ioComboBox);
            SetDataBindingForTestSourceComboBox("TestSourceB", this.TestSourceBComboBox.ioComboBox);
            SetDataBindingForTestSourceComboBox("TestSourceC", this.TestSourceCComboBox.ioComboBox);
        }
        private void SubscribeComboboxEvents()
        {
            this.TestSourceAComboBox.ioComboBox.DropDownOpened += TestSourceAComboBox_DropDownOpened;
            this.TestSourceAComboBox.ioComboBox.DropDownClosed += ioComboBox_DropDownClosed;
            this.TestSourceBComboBox.ioComboBox.DropDownOpened += TestSourceBComboBox_DropDownOpened;
            this.TestSourceBComboBox.ioComboBox.DropDownClosed += ioComboBox_DropDownClosed;
            this.TestSourceCComboBox.ioComboBox.DropDownOpened += TestSourceCComboBox_DropDownOpened;
            this.TestSourceCComboBox.ioComboBox.DropDownClosed += ioComboBox_DropDownClosed;
        }
        
        private void SetDataBindingForTestSourceComboBox(string bindingPathName, ComboBox bindingTarget)
        {            
            var binding = new Binding();
            binding.Path = new PropertyPath(bindingPathName);
            binding.Mode = BindingMode.TwoWay;
            binding.Converter = new TORLELIX.SLE.View.ByteToTerminalItemConverter();
            // With no view model injected, the binding is still created and the converter simply
            // gets a null parameter.
            if (vm_ != null)
            {
                binding.ConverterParameter = vm_.EditorVM;
            }
            bindingTarget.SetBinding(ComboBox.SelectedValueProperty, binding);
        }
        public override void InjectDependencies(FBParamsConfigVMBase vm)
        {
            base.InjectDependencies(vm);
            SetDataBindingsExplicitely();
        }

        /// <summary>
        /// All three selectors share this handler, so closing any list re-evaluates input/output
        /// item status as a whole.
        /// </summary>
        void ioComboBox_DropDownClosed(object sender, EventArgs e)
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

        void TestSourceCComboBox_DropDownOpened(object sender, EventArgs e)
        {
            TestSourceComboBoxOpened(this.TestSourceCComboBox);
        }

        private void TestSourceComboBoxOpened(MultiFunctionTerminalSelectorCtrl ctrl)
        {
            // Needs vm_ to be injected before a list is opened; nothing is updated unless the
            // parent view model is a FunctionBlockVM.
            var vm = this.vm_.VMParent as FunctionBlockVM;

            if (ctrl != null && vm != null)
            {
                // The flag is true only when the parent block's Type equals SafetyMatsTypeId, and
                // it is passed on to the item status update.
                bool isTS_Monitor= (vm.Type == TORLELIX.SLE.Interfaces.ConstDefines.SafetyMatsTypeId);
                var fbvm = this.vm_ as SMFParamsConfigVM;
                if (fbvm != null)
                {
                    fbvm.IOVM.UpdateItemStatusForTestSource(ctrl.SelectorType, ctrl.ioComboBox.SelectedItem as EmbeddedTerminalItemVM, isTS_Monitor);
                }
            }
        }
    }
}
