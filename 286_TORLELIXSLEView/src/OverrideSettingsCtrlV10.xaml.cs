/*
 * A partial user control that links two embedded terminal combo boxes to the test source A and B
 * values of its view model. After view-model injection, each box's selected value is bound two-way
 * through ByteToTerminalItemConverter, with the editor view model as the converter parameter.
 * Dropdown events are hooked at construction. Opening a box asks the SMF parameter view model's IO
 * view model to refresh item status for that selector and its current selection, and closing
 * either box refreshes input/output status.
 */
using System;
using System.Windows;
using System.Windows.Data;
using TORLELIX.SLE.ViewModel;
using TORLELIX.SLE.View.Helpers;


namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for OverrideSettingsCtrlV10.xaml
    /// </summary>
    public partial class OverrideSettingsCtrlV10 
    {
        /// <summary>
        /// Chains to the parent-taking constructor with null, so the base receives no parent
        /// control.
        /// </summary>
        public OverrideSettingsCtrlV10() 
			: this(null)
		{
		}

		public OverrideSettingsCtrlV10(FunctionBlockCtrl parentCtrl)
			: base(parentCtrl)
		{
			InitializeComponent();
            // Must follow InitializeComponent, because the named selector controls and their
            // ioComboBox members exist only after it runs.
            SubscribeComboboxEvents();            
		}

        public override void InjectDependencies(FBParamsConfigVMBase vm)
	    {
           base.InjectDependencies(vm);
           // The bindings read vm_.EditorVM, so they are built here after the base injection
           // rather than in the constructor.
           SetDataBindingsExplicitely();
	    }

        private void SetDataBindingsExplicitely()
        { 
           SetDataBindingForTestSourceComboBox("OverrideVm.TestSourceA", TestSourceAComboBox.ioComboBox);
           SetDataBindingForTestSourceComboBox("OverrideVm.TestSourceB", TestSourceBComboBox.ioComboBox);
        }

        private void SetDataBindingForTestSourceComboBox(string bindingPathName, System.Windows.Controls.ComboBox bindingTarget)
        {
	        // With no Source set, the path resolves against the combo box's DataContext.
	        Binding b = new Binding();
            b.Path = new PropertyPath(bindingPathName);
	        b.Mode = BindingMode.TwoWay;
	        b.Converter = new ByteToTerminalItemConverter();
            // The parameter is captured once, so a later change of EditorVM is not seen by this
            // binding.
            b.ConverterParameter = vm_.EditorVM;

            //the binding should be made on the ioComboBox that is embedded within the MultiFunctionTerminalSelectorCtrl
	        bindingTarget.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, b);
        }

        private void SubscribeComboboxEvents()
        {
            TestSourceAComboBox.ioComboBox.DropDownOpened += TestSourceAComboBox_DropDownOpened;
            TestSourceAComboBox.ioComboBox.DropDownClosed += TestSourceComboBox_DropDownClosed;
            TestSourceBComboBox.ioComboBox.DropDownOpened += TestSourceBComboBox_DropDownOpened;
            TestSourceBComboBox.ioComboBox.DropDownClosed += TestSourceComboBox_DropDownClosed;
        }

        /// <summary>
        /// Shared by both boxes; it does nothing unless vm_ is an SMFParamsConfigVM.
        /// </summary>
        private void TestSourceComboBox_DropDownClosed(object sender, EventArgs e)
        {
           //test source A / B closed dropdown
            SMFParamsConfigVM smfParamVM = vm_ as SMFParamsConfigVM;
            if (smfParamVM != null)
            {
                smfParamVM.IOVM.UpdateItemStatusForInputOrOutput();
            }
        }

        private void TestSourceAComboBox_DropDownOpened(object sender, EventArgs e)
        {
             TestSourceComboBoxOpened(TestSourceAComboBox);
        }

        private void TestSourceBComboBox_DropDownOpened(object sender, EventArgs e)
        {
             TestSourceComboBoxOpened(TestSourceBComboBox);
        }
       
        private void TestSourceComboBoxOpened(MultiFunctionTerminalSelectorCtrl ctrl)
        {
            FunctionBlockVM parentVM = vm_.VMParent as FunctionBlockVM;
            // Status is refreshed only when the parent view model is a FunctionBlockVM and vm_ is
            // an SMFParamsConfigVM.
            if ((ctrl != null) && (parentVM != null))
            {
                SMFParamsConfigVM smfParamVM = vm_ as SMFParamsConfigVM;
                if (smfParamVM != null)
                {
                    // A selection that is not an EmbeddedTerminalItemVM is passed as null.
                    smfParamVM.IOVM.UpdateItemStatusForTestSource(ctrl.SelectorType, ctrl.ioComboBox.SelectedItem as EmbeddedTerminalItemVM, false);
                }
            }
        }
    }

    public enum SMFConfigurationMode
    {
        Default,
        AdditionalInput
    }

}
