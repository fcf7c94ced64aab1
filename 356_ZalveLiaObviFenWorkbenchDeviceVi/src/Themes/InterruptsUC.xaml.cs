/*
 * Shows a resource's interrupts in a data grid and lets the user edit rows. On load it replaces
 * the DataContext with an InterruptsViewModel built from the resource, and on unload it cancels
 * any open edit and clears that local value. Editing can start only on rows whose interrupt has a
 * program. When an edit ends, the focused text box is pushed to its source before the collection
 * view commits or cancels the edit.
 */
namespace ZalveLia.ObviFen.Workbench.DeviceView.Themes {
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;

	using ZalveLia.Acf.Control;
	using ZalveLia.ObviFen.Nodes;
	using ZalveLia.ObviFen.Workbench.DeviceView.ViewModel;
	using ZalveLia.Workbench.Wpf.Utility;

	/// <summary>
	/// Interaction logic for InterruptsUC.xaml.
	/// </summary>
	public partial class InterruptsUC {
		/// <summary>
		/// Set when a row edit starts and cleared when a cell edit ends, so unloading can cancel an
		/// edit that is still open.
		/// </summary>
		private bool _isEditing;

		/// <summary>
		/// Initializes a new instance of the <see cref="InterruptsUC"/> class.
		/// </summary>
		public InterruptsUC() {
			this.InitializeComponent();

			this.mainImage.Source = ImageHelper.ConvertIconToBitmapSourceWithSize(NodeIcons.Interrupt, new System.Drawing.Size(128, 128));

			this.Loaded += this.InterruptsUCLoaded;
			this.Unloaded += this.InterruptsUCUnloaded;
		}

		private void InterruptsUCLoaded(object sender, RoutedEventArgs e) {
			// If the DataContext is not an IAcfResource, the view model receives null.
			this.DataContext = new InterruptsViewModel(this.DataContext as IAcfResource);
		}

		private void InterruptsUCUnloaded(object sender, RoutedEventArgs e) {
			if (this._isEditing) {
				this._interruptsDataGrid.CancelEdit();
			}

			if (this.DataContext != null && this.DataContext is InterruptsViewModel) {
				// Clearing the local value makes DataContext fall back to its inherited value, so
				// the next Loaded wraps the resource again instead of a view model.
				this.ClearValue(DataContextProperty);
			}
		}

		private void MainDataGridCellEditEnding(object sender, DataGridCellEditEndingEventArgs e) {
			// Cleared before the early returns, so the flag never stays set.
			this._isEditing = false;
			var interr = e.Row.DataContext as InterruptViewModel;
			if (interr == null) {
				return;
			}

			var dataContext = this.DataContext as InterruptsViewModel;
			if (dataContext == null) {
				return;
			}

			// The text box may not have written its text to the source yet; this pushes it before
			// the commit.
			var fe = Keyboard.FocusedElement as FrameworkElement;
			if (fe is TextBox) {
				var exp = fe.GetBindingExpression(TextBox.TextProperty);
				if (exp != null) {
					exp.UpdateSource();
				}
			}

			var cv = dataContext.AvailableInterrupts as IEditableCollectionView;
			if (cv != null) {
				if (e.EditAction == DataGridEditAction.Cancel) {
					cv.CancelEdit();
				}
				else {
					cv.CommitEdit();
				}
			}

			dataContext.AvailableInterrupts.Refresh();
		}

		private void EditCellButtonClick(object sender, RoutedEventArgs e) {
			this._interruptsDataGrid.BeginEdit();
		}

		private void MainDataGridBeginningEdit(object sender, DataGridBeginningEditEventArgs e) {
			var interr = e.Row.DataContext as InterruptViewModel;
			if (interr == null) {
				return;
			}

			// Also cancels edits started by the edit button.
			if (!interr.HasProgram) {
				e.Cancel = true;
				return;
			}

			this._isEditing = true;
		}
	}
}
