/*
 * A WPF control that shows a header and a drop-down popup, opened and closed through the
 * IsDropDownOpen dependency property. Opening takes subtree mouse capture so that a click
 * elsewhere causes capture loss, which the class-level LostMouseCapture handler turns into a
 * close. Closing releases that capture and moves focus out of the popup. Left clicks on the
 * header, Escape, a Down system key and focus leaving every part also change the state.
 * OnApplyTemplate must run before mouse input, because it finds PART_Popup and wires up the focus
 * notifier.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace LORLEVEX.Utilities.WPF
{
	[TemplatePart( Name = "PART_Popup", Type = typeof( Popup ) )]
	public class HeaderedPopupContent : HeaderedContentControl
	{
		/// <summary>
		/// Popup found in the template by OnApplyTemplate; it is null before then, and the
		/// mouse-button overrides dereference it.
		/// </summary>
		private Popup m_popup;

		/// <summary>
		/// Defaults to false, and every change goes through OnIsDropDownOpenChanged.
		/// </summary>
		public static readonly DependencyProperty IsDropDownOpenProperty = DependencyProperty.Register(
			"IsDropDownOpen", typeof( bool ), typeof( HeaderedPopupContent ),
			new FrameworkPropertyMetadata( false, OnIsDropDownOpenChanged ) );

		/// <summary>
		/// Direct routing, so only handlers attached to this control receive the event.
		/// </summary>
		public static readonly RoutedEvent IsDropDownOpenChangedEvent = EventManager.RegisterRoutedEvent(
			"IsDropDownOpenChanged", RoutingStrategy.Direct, typeof( RoutedEventHandler ), typeof( HeaderedPopupContent ) );

		public static readonly DependencyProperty ShowToggleButtonProperty = DependencyProperty.Register(
			"ShowToggleButton", typeof( bool ), typeof( HeaderedPopupContent ), new FrameworkPropertyMetadata( true ) );

		public static readonly DependencyProperty PlacementProperty = DependencyProperty.Register(
			"Placement", typeof( PlacementMode ), typeof( HeaderedPopupContent ), new FrameworkPropertyMetadata( PlacementMode.Bottom ) );

		public static readonly DependencyProperty HorizontalOffsetProperty = DependencyProperty.Register(
			"HorizontalOffset", typeof( double ), typeof( HeaderedPopupContent ), new FrameworkPropertyMetadata( 0.0 ) );

		public static readonly DependencyProperty VerticalOffsetProperty = DependencyProperty.Register(
			"VerticalOffset", typeof( double ), typeof( HeaderedPopupContent ), new FrameworkPropertyMetadata( 0.0 ) );

		/// <summary>
		/// Read only by OnKeyDown, so it gates the keyboard toggle and not mouse clicks.
		/// </summary>
		public static readonly DependencyProperty AllowShowDropdownProperty = DependencyProperty.Register(
			"AllowShowDropdown", typeof( bool ), typeof( HeaderedPopupContent ), new FrameworkPropertyMetadata( true ) );

		public static readonly DependencyProperty ClickToShowProperty = DependencyProperty.Register(
			"ClickToShow", typeof( bool ), typeof( HeaderedPopupContent ), new FrameworkPropertyMetadata( true ) );

		public bool IsDropDownOpen
		{
			get { return (bool)this.GetValue( IsDropDownOpenProperty ); }
			set { this.SetValue( IsDropDownOpenProperty, value ); }
		}

		private static void OnIsDropDownOpenChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			((HeaderedPopupContent)d).OnIsDropDownOpenChanged( (bool)e.OldValue, (bool)e.NewValue );
		}

		/// <summary>
		/// SubTree capture keeps mouse input inside the control and its popup routed here. On
		/// close, capture is released only if this control still holds it. Focus is pulled out of
		/// the now-hidden popup to the control itself, or to the next element if the control is not
		/// focusable. The routed event is raised for both opening and closing.
		/// </summary>
		protected virtual void OnIsDropDownOpenChanged( bool oldValue, bool newValue )
		{
			if( newValue )
			{
				Mouse.Capture( this, CaptureMode.SubTree );
			}
			else
			{
				if( Mouse.Captured == this )
					Mouse.Capture( null );

				var focused = Keyboard.FocusedElement as DependencyObject;

				if( focused.IsNotNull() && this.IsDescendant2( focused ) )
				{
					if( this.Focusable )
						this.Focus();
					else
						this.MoveFocus( new TraversalRequest( FocusNavigationDirection.Next ) );
				}
			}

			var args = new RoutedEventArgs( IsDropDownOpenChangedEvent, this );
			RaiseEvent( args );
		}

		/// <summary>
		/// If the control still holds capture, nothing happens. If it lost capture itself, it
		/// closes unless capture moved to an element that passes its IsDescendant2 check. If a
		/// descendant released capture while the drop-down is open and nothing holds capture in WPF
		/// or Win32, subtree capture is taken back so outside clicks are still caught. Loss
		/// reported from any other source closes the drop-down.
		/// </summary>
		private static void OnLostMouseCapture( object sender, MouseEventArgs e )
		{
			var hpc = (HeaderedPopupContent)sender;
			if( Mouse.Captured == hpc ) return;

			if( e.OriginalSource == hpc )
			{
				if( Mouse.Captured == null || !hpc.IsDescendant2( Mouse.Captured as DependencyObject ) )
					hpc.IsDropDownOpen = false;
			}
			else if( hpc.IsDescendant2( e.OriginalSource as DependencyObject ) )
			{
				if( hpc.IsDropDownOpen && Mouse.Captured == null && GetCapture() == IntPtr.Zero )
				{
					Mouse.Capture( hpc, CaptureMode.SubTree );
					e.Handled = true;
				}
			}
			else
				hpc.IsDropDownOpen = false;
		}

		public event RoutedEventHandler IsDropDownOpenChanged
		{
			add { this.AddHandler( IsDropDownOpenChangedEvent, value ); }
			remove { this.RemoveHandler( IsDropDownOpenChangedEvent, value ); }
		}

		/// <summary>
		/// Returns the handle of the window holding native mouse capture, or zero if none does;
		/// checked so capture is not reclaimed while native code owns it.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern IntPtr GetCapture();

		/// <summary>
		/// SetCurrentValue changes the effective value without replacing a binding or local value
		/// set on IsDropDownOpen.
		/// </summary>
		private void SetIsDropDownOpen( bool isDropDownOpen )
		{
			SetCurrentValue( IsDropDownOpenProperty, isDropDownOpen );
		}

		public bool ShowToggleButton
		{
			get { return (bool)this.GetValue( ShowToggleButtonProperty ); }
			set { this.SetValue( ShowToggleButtonProperty, value ); }
		}

		public PlacementMode Placement
		{
			get { return (PlacementMode)this.GetValue( PlacementProperty ); }
			set { this.SetValue( PlacementProperty, value ); }
		}

		public double HorizontalOffset
		{
			get { return (double)this.GetValue( HorizontalOffsetProperty ); }
			set { this.SetValue( HorizontalOffsetProperty, value ); }
		}

		public double VerticalOffset
		{
			get { return (double)this.GetValue( VerticalOffsetProperty ); }
			set { this.SetValue( VerticalOffsetProperty, value ); }
		}

		public bool AllowShowDropdown
		{
			get { return (bool)this.GetValue( AllowShowDropdownProperty ); }
			set { this.SetValue( AllowShowDropdownProperty, value ); }
		}

		public bool ClickToShow
		{
			get { return (bool)this.GetValue( ClickToShowProperty ); }
			set { this.SetValue( ClickToShowProperty, value ); }
		}

		/// <summary>
		/// Points the default style at this type so its theme template supplies PART_Popup, and
		/// registers the capture-loss handler once for every instance.
		/// </summary>
		static HeaderedPopupContent()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata( typeof( HeaderedPopupContent ), new FrameworkPropertyMetadata( typeof( HeaderedPopupContent ) ) );

			EventManager.RegisterClassHandler( typeof( HeaderedPopupContent ),
				Mouse.LostMouseCaptureEvent, new MouseEventHandler( OnLostMouseCapture ) );
		}

		private DependencyPropertyChangeNotifier m_keyboardFocusWithinAnyPartNotify;

		/// <summary>
		/// Closes the drop-down once FocusExtension reports that keyboard focus is in none of the
		/// control's parts.
		/// </summary>
		private void OnIsKeyboardFocusWithinAnyPartChanged( object sender, EventArgs e )
		{
			if( !FocusExtension.GetIsKeyboardFocusWithinAnyPart( this ) )
				SetIsDropDownOpen( false );
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			FocusExtension.SetObserveFocusWithinAnyPart( this, true );
			m_keyboardFocusWithinAnyPartNotify = new DependencyPropertyChangeNotifier(
				this, FocusExtension.IsKeyboardFocusWithinAnyPartProperty );
			m_keyboardFocusWithinAnyPartNotify.ValueChanged += OnIsKeyboardFocusWithinAnyPartChanged;

			m_popup = (Popup)this.Template.FindName( "PART_Popup", this );
			// Marks mouse-downs inside the popup as handled, so the button overrides below do not
			// treat them as header clicks.
			m_popup.MouseDown += ( s, e ) => { e.Handled = true; };
			m_popup.Opened += M_popup_Opened;
			this.Unloaded += HeaderedPopupContent_Unloaded;
		}

		private void M_popup_Opened( object sender, EventArgs e )
		{
			// Deferred at Background priority so the popup content exists and is laid out before
			// focus is moved into it.
			this.Dispatcher.BeginInvoke( (Action)(() =>
			{
				var firstChild = m_popup.Child;
				if( firstChild.IsNull() ) return;

				if( firstChild.Focusable )
					firstChild.Focus();
				else
					firstChild.MoveFocus( new TraversalRequest( FocusNavigationDirection.Next ) );
			} ), System.Windows.Threading.DispatcherPriority.Background );
		}

		private void HeaderedPopupContent_Unloaded( object sender, RoutedEventArgs e )
		{
			// Detaches the notifier so it no longer calls into an unloaded control.
			m_keyboardFocusWithinAnyPartNotify.ValueChanged -= OnIsKeyboardFocusWithinAnyPartChanged;
		}

		protected override void OnMouseLeftButtonDown( MouseButtonEventArgs e )
		{
			base.OnMouseLeftButtonDown( e );

			// Only unhandled clicks that pass the control's IsDescendant2 check and fall outside
			// the popup toggle the state. With ClickToShow false, a click on a closed drop-down
			// returns early, while a click on an open one still closes it.
			if( !e.Handled && this.IsDescendant2( e.OriginalSource as DependencyObject ) && !m_popup.IsDescendant2( e.OriginalSource as DependencyObject ) )
			{
				if( !ClickToShow && !IsDropDownOpen )
					return;

				SetIsDropDownOpen( !IsDropDownOpen );
				e.Handled = true;
			}
		}

		protected override void OnMouseRightButtonDown( MouseButtonEventArgs e )
		{
			base.OnMouseRightButtonDown( e );

			// A right click can only close: when the drop-down is closed it returns without
			// opening it.
			if( !e.Handled && this.IsDescendant2( e.OriginalSource as DependencyObject ) && !m_popup.IsDescendant2( e.OriginalSource as DependencyObject ) )
			{
				if( !IsDropDownOpen )
					return;

				SetIsDropDownOpen( !IsDropDownOpen );
				e.Handled = true;
			}
		}

		protected override void OnKeyDown( KeyEventArgs e )
		{
			// Escape closes the drop-down and puts focus back on the control. A Down key reported
			// as a system key, such as with Alt held, toggles it when AllowShowDropdown permits.
			// The base handler runs afterwards in every case.
			if( e.Key == Key.Escape && IsDropDownOpen )
			{
				SetIsDropDownOpen( false );
				this.Focus();
				e.Handled = true;
			}
			else if( e.SystemKey == Key.Down && AllowShowDropdown )
			{
				SetIsDropDownOpen( !IsDropDownOpen );
				e.Handled = true;
			}

			base.OnKeyDown( e );
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class HeaderMarginConverter : IValueConverter
	{
		/// <summary>
		/// The value must be a UIElement placed inside an Adorner, and the adorned element gives
		/// the border thickness. The right side reserves room for the toggle button. Example: with
		/// a border of 1 on each side and a VerticalScrollBarWidth of 17, the margin is (3,3,20,3),
		/// or (3,3,3,3) when ShowToggleButton is false.
		/// </summary>
		public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			var adorner = (UIElement)value;
			var hpc = (Control)adorner.FindAncestor<Adorner>().AdornedElement;
			var vsbWidth = SystemParameters.VerticalScrollBarWidth;

			if( (hpc as HeaderedPopupContent).IsNotNull() && ! ((HeaderedPopupContent)hpc).ShowToggleButton )
				vsbWidth = 0.0;

			return new Thickness(
				hpc.BorderThickness.Left	+ 2,
				hpc.BorderThickness.Top		+ 2,
				hpc.BorderThickness.Right	+ vsbWidth + 2,
				hpc.BorderThickness.Bottom	+ 2 );
		}

		/// <summary>
		/// One-way converter: converting back is not supported.
		/// </summary>
		public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			throw new NotImplementedException();
		}
	}
}
