namespace ZalveLia.Workbench.IoWiringTool.View
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using Globalization;
    using ZalveLia.Workbench.Wpf.Controls;
    using ViewModel;
    using Application = System.Windows.Application;
    
    /// <summary>
    /// Dialog window used to add a device, select the next available slot and characteristics.
    /// This dialog uses <see cref="DeviceSelectorViewModel"/>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <see cref="IIoWiringViewModel"/> is used to check whether a slot order is already used.
    /// </para>
    /// </remarks>
    public partial class DeviceSelector
    {
        internal class IndexValidationRule : ValidationRule
        {
            /// <summary>
            /// IO Wiring to validate the orders
            /// </summary>
            private readonly IIoWiringViewModel _ioWiring;

            /// <summary>
            /// Initializes a new instance of the <see cref="IndexValidationRule" /> class.
            /// </summary>
            /// <param name="ioWiring">IO Wiring to validate the orders.</param>
            internal IndexValidationRule(IIoWiringViewModel ioWiring)
            {
                _ioWiring = ioWiring;
            }

            /// <summary>
            /// When overridden in a derived class, performs validation checks on a value.
            /// </summary>
            /// <param name="value">The value from the binding target to check.</param>
            /// <param name="cultureInfo">The culture to use in this rule.</param>
            /// <returns>
            /// A <see cref="T:System.Windows.Controls.ValidationResult"/> object.
            /// </returns>
            public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
            {
	            // Convert.ToInt32 truncates nothing here but throws on non-numeric text or values
	            // outside the int range; a null value converts to 0, which is then checked like
	            // any other order.
	            int uValue = Convert.ToInt32(value);

                // Any order the wiring model does not report as used is accepted, so the rule only
                // rejects duplicates, not out-of-range slots.
                if (!_ioWiring.OrderIsUsed(uValue))
	            {
                    return new ValidationResult(true, null);
                }
                // The message embeds the rejected order, e.g. entering 3 when slot 3 is taken
                // reports slot 3.
                return new ValidationResult(false, String.Format(IoWiring.OrderAlreadyUsed, uValue));
            }
        }

        /// <summary>
        /// <see cref="DeviceSelector"/> constructor.
        /// Set the data context to <see cref="DeviceSelectorViewModel"/> and initializes the dialog components.
        /// </summary>
        /// <param name="firstAvailableIndex">Index of the first slot available.</param>
        /// <param name="ioWiring"><see cref="IIoWiringViewModel"/> instance.</param>
        public DeviceSelector(int firstAvailableIndex, IIoWiringViewModel ioWiring)
        {
            // The view model is set before InitializeComponent so the spinner's binding exists and
            // resolves when the validation rule is attached below.
            DataContext = new DeviceSelectorViewModel(firstAvailableIndex, ioWiring);

            InitializeComponent();

		    _targetLabel.Content = IoWiring.Target + ": ";
            _okButton.Content = Common.Ok.ToUpper();
			// The duplicate-order rule is added to the spinner's binding in code because it needs
			// the wiring instance, which XAML cannot pass to a rule constructor.
			BindingExpression orderBindingExpression = _orderNumericSpinner.GetBindingExpression(RangeBase.ValueProperty);
			// Without a binding on Value no rule is attached and the dialog also gets no Owner,
			// since the early returns skip the last line.
			if (orderBindingExpression == null) 
				return;
			Binding bindingExpressionParentBinding = orderBindingExpression.ParentBinding;
			if (bindingExpressionParentBinding == null) 
				return;
			// A Binding cannot be changed once it is in use, so adding the rule here only works on
			// the first binding pass.
			bindingExpressionParentBinding.ValidationRules.Add(new IndexValidationRule(ioWiring));
            Owner = Application.Current.MainWindow;
        }

        void OkButtonClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        /// <summary>
        /// Escape is swallowed unless the search box has focus, so it clears the search there but
        /// never closes the dialog through the IsCancel button.
        /// </summary>
        void DeviceSelectorWindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            IInputElement focusedElement = FocusManager.GetFocusedElement(this);
			if (focusedElement == _searchBox) 
				return;
			if (e.Key != Key.Escape) 
				return;
			e.Handled = true;
        }

        void DevicesListViewOnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DeviceSelectorViewModel viewModel = DataContext as DeviceSelectorViewModel;

            if (viewModel == null)
                return;
            
            Point p = e.GetPosition(DevicesListView);

            // Only hits on an Image or TextBlock count, so double-clicks on empty list space or
            // scrollbars do not add a device.
            DependencyObject hit = DevicesListView.InputHitTest(p) as DependencyObject;

	        if (!viewModel.AddDeviceCommand.CanExecute(null))
		        return;

	        if (!(hit is Image) && !(hit is TextBlock))
	        {
		        return;
	        }
	        viewModel.AddDeviceCommand.Execute(null);
	        // The dialog closes only after the add command actually ran.
	        DialogResult = true;
        }
    }
}
