namespace ZalveLia.Workbench.Controls
{
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;

	using ZalveLia.Acf;
	using ZalveLia.Acf.Core.Shell;
	using ZalveLia.Acf.Control;
	using ZalveLia.Acf.Control.Imperative;
	using ZalveLia.Acf.Control.Iec61131;
	using ZalveLia.Workbench.Aam.DebugVariableControl;
	using ZalveLia.Workbench.Aam.SpyList;
	using ZalveLia.Workbench.Controls.Monitoring;

	/// <summary>
	/// Interaction logic for VariableValuesUC.xaml
	/// </summary>
	public partial class VariableValuesUC
	{
		/// <summary>
		/// Routed commands hooked up through the XAML command bindings: AddToSpyList goes to
		/// AddSpyList_Query/AddSpyList_Executed, and EditVariable goes to
		/// EditVariable_CanExecute/EditVariable_Executed.
		/// </summary>
		public static RoutedUICommand AddToSpyList = new RoutedUICommand("AddToSpyList", "AddToSpyList", typeof(VariableValuesUC));
		public static RoutedUICommand EditVariable = new RoutedUICommand("EditVariable", "EditVariable", typeof(VariableValuesUC));
		
		/// <summary>
		/// Subscribes to the context menu events so IsContextMenuOpen follows the menu's real state
		/// from the first time it opens.
		/// </summary>
		public VariableValuesUC()
		{
			InitializeComponent();
			// add handler for context menu visibility 
			ContextMenuOpening += VariableMonitorUC_ContextMenuOpening;
			ContextMenuClosing += VariableMonitorUC_ContextMenuClosing;
		}

		private void VariableMonitorUC_ContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			IsContextMenuOpen = true;
		}

		private void VariableMonitorUC_ContextMenuClosing(object sender, ContextMenuEventArgs e)
		{
			IsContextMenuOpen = false;
		}

		/// <summary>
		/// Defines the width of litle widget containing the value.
		/// </summary>
		public static readonly DependencyProperty ValueWidthProperty =
			DependencyProperty.Register("ValueWidth", typeof(double), typeof(VariableValuesUC), new PropertyMetadata(200d));

		/// <summary>
		/// Defines the width of litle widget containing the value.
		/// </summary>
		public double ValueWidth
		{
			get { return (double)GetValue(ValueWidthProperty); }
			set { SetValue(ValueWidthProperty, value); }
		}

		/// <summary>
		/// Indicates whether the context menu is open.
		/// </summary>
		public static readonly DependencyProperty IsContextMenuOpenProperty =
			DependencyProperty.Register("IsContextMenuOpen", typeof(bool), typeof(VariableValuesUC), new PropertyMetadata(false));

		/// <summary>
		/// Indicates whether the context menu is open.
		/// </summary>
		public bool IsContextMenuOpen
		{
			get { return (bool)GetValue(IsContextMenuOpenProperty); }
			// The setter is private, so only the opening and closing handlers change the value;
			// bindings can only read it.
			private set { SetValue(IsContextMenuOpenProperty, value); }
		}

		private void EditVariable_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// The sender must be an element whose DataContext is a ValueBase; any other
			// DataContext makes the cast throw.
			FrameworkElement target = (FrameworkElement)sender;
			// Sender here is Grid containing the button which executed the menu item and menu item as well
			IWbDebugVariableControl debugVariableControl = AcfShell.Shell.GetService(typeof(SWbDebugVariableControl)) as IWbDebugVariableControl;

			ValueBase formulaValue = (ValueBase)target.DataContext;

			// Editing needs all three: the debug variable control service, an online instance and
			// an existing subscription.
			if (debugVariableControl != null && formulaValue.Instance.IsOnline && formulaValue.Subscription != null)
			{
				e.CanExecute = true;
			}
			else
			{
				e.CanExecute = false;
			}



			// Marks the query handled even when it is disabled, so it does not bubble on to outer
			// bindings.
			e.Handled = true;
		}

		private void EditVariable_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			FrameworkElement target = (FrameworkElement)sender;
			//Sender here is Grid containing the button which executed the menu item and menu item as well
			IWbDebugVariableControl debugVariableControl = AcfShell.Shell.GetService(typeof(SWbDebugVariableControl)) as IWbDebugVariableControl;

			ValueBase formulaValue = (ValueBase)target.DataContext;

			// Checks the same conditions again, because the command can be invoked without a prior
			// CanExecute query.
			if (debugVariableControl != null && formulaValue.Instance.IsOnline && formulaValue.Subscription != null)
			{
				debugVariableControl.ShowDialog(formulaValue.Subscription);
				// Marked handled only when the dialog was shown; otherwise the command keeps
				// routing.
				e.Handled = true;
			}
		}

		private void AddSpyList_Query(object sender, CanExecuteRoutedEventArgs e)
		{
			IWbSpyListService iWbSpyListService = AcfShell.Shell.GetService(typeof(SWbSpyListService)) as IWbSpyListService;
			// Reads the command parameter, not the DataContext as EditVariable does; a missing or
			// non-ValueBase parameter disables the command.
			ValueBase value = e.Parameter as ValueBase;

			e.CanExecute = iWbSpyListService != null && value != null;

			if (value != null)
			{
				// Only the first enclosing POU counts. Variables inside a function or function
				// block cannot be added; with no POU, null matches neither type and the earlier
				// result stays.
				IAcfPou pou = value.Variable.GetThreadElements<IAcfPou>().FirstOrDefault();

				if (pou is IAcfFunction || pou is IAcfFunctionBlock)
				{
					e.CanExecute = false;
				}
			}

			e.Handled = true;
		}

		private void AddSpyList_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			// Casts directly and relies on the query having passed; a missing service or parameter
			// would throw here.
			IWbSpyListService iWbSpyListService = (IWbSpyListService)AcfShell.Shell.GetService(typeof(SWbSpyListService));
			ValueBase value = (ValueBase)e.Parameter;
			iWbSpyListService.AddToSpyListWindow(new IAcfVariableAccess[] { value.VariableAccess });
			e.Handled = true;
		}

		/// <summary> Methode appelée par TextBox SourceUpdated event.
		/// Handler used to force update of entire text box if error is discovered.
		/// Method checks if the target of the update is a text box, and forces the binding
		/// expression to update its target value. This overwrites changes the user may
		/// have made before the textbox lost focus.
		/// </summary>
		/// <param name="sender">la TextBox qui émet l'évènement pour ValueChanged.</param>
		/// <param name="e">Données de l'évènement.</param>
		private void TextBox_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
		{
			// Uses e.Source rather than sender, because the event routes up from the TextBox that
			// raised it.
			TextBox textBox = e.Source as TextBox;
			if (textBox != null)
			{
				System.Windows.Data.BindingExpression expression = textBox.GetBindingExpression(TextBox.TextProperty);
				if (expression != null)
				{
					// Reads the source value back into the text, replacing whatever the user
					// typed.
					expression.UpdateTarget();
				}
			}
		}
	}
}
