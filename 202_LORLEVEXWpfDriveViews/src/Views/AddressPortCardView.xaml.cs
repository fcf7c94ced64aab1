/*
 * Code-behind for a card that edits the module IP address, subnet mask and gateway address through
 * an injected view model. The view model becomes the DataContext and is also kept in a field, so
 * the load, unload and lost-focus handlers call it directly. Each lost-focus handler asks the view
 * model for the validation error of one property name. On error it shows an OK message box and
 * calls the matching Get...FromModel method; otherwise it calls Send...ToModel.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfDriveViews.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.WpfDriveViews.Views
{
	/// <summary>
	/// Interaction logic for AddressPortCardView.xaml
	/// </summary>
	public partial class AddressPortCardView : UserControl
	{
		/// <summary>
		/// Handlers call this injected instance, not DataContext; DataContext is only tested for
		/// null before a call.
		/// </summary>
		private IAddressPortCardViewModel m_addressPortCardViewModel;

		//
		// CTOR
		//
		public AddressPortCardView( IAddressPortCardViewModel addressPortCardViewModel )
		{
			// Set before InitializeComponent, so XAML bindings resolve against the view model as
			// soon as they are created.
			DataContext = addressPortCardViewModel;
			m_addressPortCardViewModel = addressPortCardViewModel;
			InitializeComponent();
			// WPF can raise Loaded and Unloaded more than once as the control enters and leaves
			// the visual tree, so the page load and unload calls may repeat.
			Loaded += View_Loaded;
			Unloaded += View_Unloaded;
		}

		//
		// METHODS
		//
		#region Event Methods
		/// <summary>
		/// Unloaded
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void View_Unloaded( object sender, RoutedEventArgs e )
		{
			// Skipped once DataContext is cleared, so the view model is not notified then.
			if ( DataContext.IsNotNull() )
			{
				m_addressPortCardViewModel.PageUnLoadedEvent();
			}
		}

		/// <summary>
		/// View Loaded
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void View_Loaded( object sender, RoutedEventArgs e )
		{
			if ( DataContext.IsNotNull() )
			{
				m_addressPortCardViewModel.PageLoadedEvent();
			}
		}

		/// <summary>
		/// Module Address Lost Focus
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ModuleAddress_LostFocus( object sender, RoutedEventArgs e )
		{
			// Acts only when keyboard focus has left the whole element, not when it moves to a
			// child, and only when the event is not already handled.
			if ( !(sender as UIElement).IsKeyboardFocusWithin && !e.Handled )
			{
				// The property name must match the key the view model uses for validation.
				Result validationResult = m_addressPortCardViewModel.GetValidationError( "ModuleIPAddress" );
				if ( validationResult.IsError() )
				{
					BasicMessageHelper.ShowMessageBox( new ErrorMessage( validationResult, MessageInputButtonData.GetOk() ) );
					// The invalid text is not sent; the view model is asked for the model's value
					// instead.
					m_addressPortCardViewModel.GetModuleAddressFromModel();
				}
				else
				{
					m_addressPortCardViewModel.SendModuleAddressToModel();
				}
			}
		}

		/// <summary>
		/// Subnet Address Lost Focus
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SubnetAddress_LostFocus( object sender, RoutedEventArgs e )
		{
			if ( !(sender as UIElement).IsKeyboardFocusWithin && !e.Handled )
			{
				Result validationResult = m_addressPortCardViewModel.GetValidationError( "SubnetMask" );
				if ( validationResult.IsError() )
				{
					BasicMessageHelper.ShowMessageBox( new ErrorMessage( validationResult, MessageInputButtonData.GetOk() ) );
					m_addressPortCardViewModel.GetSubnetAddressFromModel();
				}
				else
				{
					m_addressPortCardViewModel.SendSubnetAddressToModel();
				}
			}
		}

		/// <summary>
		/// Gateway Address Lost Focus
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GatewayAddress_LostFocus( object sender, RoutedEventArgs e )
		{
			if ( !(sender as UIElement).IsKeyboardFocusWithin && !e.Handled )
			{
				Result validationResult = m_addressPortCardViewModel.GetValidationError( "GatewayAddress" );
				if ( validationResult.IsError() )
				{
					BasicMessageHelper.ShowMessageBox( new ErrorMessage( validationResult, MessageInputButtonData.GetOk() ) );
					m_addressPortCardViewModel.GetGatewayAddressFromModel();
				}
				else
				{
					m_addressPortCardViewModel.SendGatewayAddressToModel();
				}
			}
		}
		#endregion
	}
}
