using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace LORLEVEX.Utilities.WPF
{
	/// <summary>
	/// FocusExtension class
	/// </summary>
	public static class FocusExtension
	{
		#region IsFocused property

		/// <summary>
		/// The isfocused property
		/// </summary>
		public static readonly DependencyProperty IsFocusedProperty =
			DependencyProperty.RegisterAttached("IsFocused", typeof(bool?), typeof(FocusExtension),
			new FrameworkPropertyMetadata((bool?)null, new PropertyChangedCallback(IsFocusedChanged)));

		/// <summary>
		/// Gets the IsFocused property. This dependency property 
		/// indicates whether the element has focus.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns></returns>
		public static bool? GetIsFocused(DependencyObject element)
		{
			return (bool?)element.GetValue(IsFocusedProperty);
		}

		/// <summary>
		/// Sets the is focused.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="value">The value.</param>
		public static void SetIsFocused(DependencyObject element, bool? value)
		{
			element.SetValue(IsFocusedProperty, value);
		}

		private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var fe = (FrameworkElement)d;

			// Focus handlers are attached only on the first change away from null, so later
			// changes do not stack them. They write the value back, which keeps a two-way binding
			// in step with real focus.
			if (e.OldValue == null)
			{
				fe.GotKeyboardFocus += (sender, args) => { ((FrameworkElement)sender).SetValue(IsFocusedProperty, true); };
				fe.LostKeyboardFocus += (sender, args) => { ((FrameworkElement)sender).SetValue(IsFocusedProperty, false); };
			}

			if (!fe.IsVisible)
			{
				// An element that is not visible cannot take focus, so the request waits until it
				// becomes visible.
				fe.IsVisibleChanged += Element_IsVisibleChanged;
			}

			if ((e.NewValue != null) && (bool)e.NewValue && !fe.IsKeyboardFocusWithin)
			{
				if (fe.Focusable)
				{
					Keyboard.Focus(fe);
				}
				else
				{

					// A container that cannot be focused passes focus to the next element to its
					// right, but only if that element lies inside it.
					DependencyObject next = fe.PredictFocus(FocusNavigationDirection.Right);
					if ((next != null) && fe.IsAncestorOf(next))
					{
						var ue = next as FrameworkElement;
						if (ue != null)
						{
							Keyboard.Focus(ue);
						}
						else
						{
							fe.MoveFocus(new TraversalRequest(FocusNavigationDirection.Right));
						}
					}
				}
			}
		}

		private static void Element_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var fe = (FrameworkElement)sender;
			if (fe.IsVisible)
			{
				if ((bool?)fe.GetValue(IsFocusedProperty) == true)
				{
					// The visibility handler is removed only once focus has been given. Until then
					// it stays attached.
					fe.IsVisibleChanged -= Element_IsVisibleChanged;
					Keyboard.Focus(fe);
				}
			}
		}

		#endregion

		#region ObserveFocusWithinAnyPart property

		public static readonly DependencyProperty ObserveFocusWithinAnyPartProperty =
			DependencyProperty.RegisterAttached("ObserveFocusWithinAnyPart", typeof(bool), typeof(FocusExtension),
			new PropertyMetadata(false, OnObserveFocusWithinAnyPartChanged));

		/// <summary>
		/// Dictionary from focused child element to observing element
		/// </summary>
		private static Dictionary<UIElement, UIElement> s_listenerToObserve = new Dictionary<UIElement, UIElement>();

		/// <summary>
		/// Gets a value indicating whether focus within any part of the element is observed.
		/// </summary>
		/// <param name="obj">The obj.</param>
		/// <returns></returns>
		public static bool GetObserveFocusWithinAnyPart(UIElement obj)
		{
			return (bool)obj.GetValue(ObserveFocusWithinAnyPartProperty);
		}

		/// <summary>
		/// Sets whether focus within any part of the element is observed.
		/// </summary>
		/// <param name="obj">The obj.</param>
		/// <param name="value">if set to <c>true</c> [value].</param>
		public static void SetObserveFocusWithinAnyPart(UIElement obj, bool value)
		{
			obj.SetValue(ObserveFocusWithinAnyPartProperty, value);
		}

		private static void OnObserveFocusWithinAnyPartChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var element = d as UIElement;
			if (element.IsNull())
			{
				return;
			}

			if (!(bool)e.NewValue)
			{
				element.IsKeyboardFocusWithinChanged -= Element_IsKeyboardFocusWithinChanged;
				return;
			}

			element.IsKeyboardFocusWithinChanged -= Element_IsKeyboardFocusWithinChanged;
			element.IsKeyboardFocusWithinChanged += Element_IsKeyboardFocusWithinChanged;

			// Initial value
			Element_IsKeyboardFocusWithinChanged(element, new DependencyPropertyChangedEventArgs(UIElement.IsKeyboardFocusWithinProperty,
				element.IsKeyboardFocusWithin, element.IsKeyboardFocusWithin));
		}

		private static void Element_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var element = (UIElement)sender;

			bool value = (bool)e.NewValue;

			// Losing focus within this element's own tree does not count as leaving when the
			// focused element is a logical descendant, for example content in a popup. In that
			// case focus is still reported as inside, and that focused child is watched instead.
			if (!value)
			{
				var focusedElement = Keyboard.FocusedElement as UIElement;
				if (focusedElement.IsNotNull())
				{
					value = element.IsDescendant(focusedElement);

					if (value)
					{
						lock (s_listenerToObserve)
						{
							// Each entry lasts only until that child next has a focus change. The
							// handler then removes the entry and detaches itself.
							s_listenerToObserve[focusedElement] = element;
						}
						focusedElement.IsKeyboardFocusWithinChanged += ChildElement_IsKeyboardFocusWithinChanged;
					}
				}
			}

			// The value is written through the private key, so from outside this property can only
			// be read.
			element.SetValue(IsKeyboardFocusWithinAnyPartPropertyKey, value);
		}

		private static void ChildElement_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var childElement = (UIElement)sender;
			childElement.IsKeyboardFocusWithinChanged -= ChildElement_IsKeyboardFocusWithinChanged;

			UIElement element;
			lock (s_listenerToObserve)
			{
				if (!s_listenerToObserve.TryGetValue(childElement, out element))
				{
					return;
				}
				s_listenerToObserve.Remove(childElement);
			}

			// Once the watched child changes focus, the owner is checked again the same way, which
			// can pass tracking on to the next focused descendant.
			bool value = element.IsKeyboardFocusWithin;

			if (!value)
			{
				var focusedElement = Keyboard.FocusedElement as UIElement;
				if (focusedElement.IsNotNull())
				{
					value = element.IsDescendant(focusedElement);

					if (value)
					{
						lock (s_listenerToObserve)
						{
							s_listenerToObserve[focusedElement] = element;
						}
						focusedElement.IsKeyboardFocusWithinChanged += ChildElement_IsKeyboardFocusWithinChanged;
					}
				}
			}

			element.SetValue(IsKeyboardFocusWithinAnyPartPropertyKey, value);
		}

		private static readonly DependencyPropertyKey IsKeyboardFocusWithinAnyPartPropertyKey =
			DependencyProperty.RegisterAttachedReadOnly("IsKeyboardFocusWithinAnyPart", typeof(bool), typeof(FocusExtension), new PropertyMetadata(false));

		public static readonly DependencyProperty IsKeyboardFocusWithinAnyPartProperty = IsKeyboardFocusWithinAnyPartPropertyKey.DependencyProperty;

		/// <summary>
		/// Gets a value indicating if the keyboard focus is located anywhere within the element or any child element
		/// </summary>
		public static bool GetIsKeyboardFocusWithinAnyPart(DependencyObject obj)
		{
			return (bool)obj.GetValue(IsKeyboardFocusWithinAnyPartProperty);
		}

		#endregion

		#region IsAccessible property

		/// <summary>
		/// The isaccessible property
		/// </summary>
		public static readonly DependencyProperty IsAccessibleProperty =
			DependencyProperty.RegisterAttached("IsAccessible", typeof(bool), typeof(FocusExtension),
			new UIPropertyMetadata(true, IsAccessiblePropertyChanged));

		/// <summary>
		/// Gets a value indicating whether this instance is accessible.
		/// </summary>
		/// <param name="obj">The obj.</param>
		/// <returns></returns>
		public static bool GetIsAccessible(UIElement obj)
		{
			return (bool)obj.GetValue(IsAccessibleProperty);
		}

		/// <summary>
		/// Sets the is accessible.
		/// </summary>
		/// <param name="obj">The obj.</param>
		/// <param name="value">if set to <c>true</c> [value].</param>
		public static void SetIsAccessible(UIElement obj, bool value)
		{
			obj.SetValue(IsAccessibleProperty, value);
		}

		private static void IsAccessiblePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			UIElement element = sender as UIElement;
			if (element == null)
			{
				return;
			}

			if (!(bool)e.NewValue) // if setting IsAccessible to false
			{
				// Disable TAB, CTRL-TAB and Arrow keys
				KeyboardNavigation.SetTabNavigation(element, KeyboardNavigationMode.None);
				KeyboardNavigation.SetControlTabNavigation(element, KeyboardNavigationMode.None);
				KeyboardNavigation.SetDirectionalNavigation(element, KeyboardNavigationMode.None);

				// Disable HitTest (Aka mouse clicks)
				element.IsHitTestVisible = false;

				// Disable access keys
				AccessKeyManager.AddAccessKeyPressedHandler(element, AccessKeyPressedHandler);
			}
			else // if setting IsAccessible to true
			{
				// Restore TAB, CTRL-TAB and Arrow keys
				KeyboardNavigation.SetTabNavigation(element, (KeyboardNavigationMode)KeyboardNavigation.TabNavigationProperty.DefaultMetadata.DefaultValue);
				// Restoring sets the registered default value locally; it does not clear the
				// property. Any value the element had before it was locked is not brought back.
				KeyboardNavigation.SetControlTabNavigation(element, (KeyboardNavigationMode)KeyboardNavigation.ControlTabNavigationProperty.DefaultMetadata.DefaultValue);
				KeyboardNavigation.SetDirectionalNavigation(element, (KeyboardNavigationMode)KeyboardNavigation.DirectionalNavigationProperty.DefaultMetadata.DefaultValue);

				// Restore HitTest
				element.IsHitTestVisible = true;

				// Restore access keys
				AccessKeyManager.RemoveAccessKeyPressedHandler(element, AccessKeyPressedHandler);
			}
		}

		private static void AccessKeyPressedHandler(object sender, AccessKeyPressedEventArgs e)
		{
			e.Handled = true;

			// Clear the target so the access key does not reach the disabled element
			e.Target = null;
		}

		#endregion

		#region GiveInitialFocus property

		/// <summary>
		/// The Move Keyboard focus from initial focus if GiveInitialFocus is set to true
		/// </summary>
		public static readonly DependencyProperty GiveInitialFocusProperty =
			DependencyProperty.RegisterAttached("GiveInitialFocus", typeof(bool), typeof(FocusExtension),
			new PropertyMetadata(false, OnGiveInitialFocusPropertyChanged));

		/// <summary>
		/// Gives the initial focus.
		/// </summary>
		/// <param name="control">The control.</param>
		/// <returns></returns>
		public static bool GetGiveInitialFocus(Control control)
		{
			return (bool)control.GetValue(GiveInitialFocusProperty);
		}

		/// <summary>
		/// Sets the give initial focus.
		/// </summary>
		/// <param name="control">The control.</param>
		/// <param name="value">if set to <c>true</c> [value].</param>
		public static void SetGiveInitialFocus(Control control, bool value)
		{
			control.SetValue(GiveInitialFocusProperty, value);
		}

		private static void OnGiveInitialFocusPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
		{
			var control = obj as Control;
			if (control == null)
			{
				return;
			}

			if (!(args.NewValue is bool))
			{
				return;
			}

			if ((bool)args.NewValue)
			{
				control.Loaded += OnControlLoaded;
			}
			else
			{
				control.Loaded -= OnControlLoaded;
			}
		}

		private static void OnControlLoaded(object sender, RoutedEventArgs e)
		{
			// Background priority lets layout and any other loading finish first, so the next
			// element in tab order can take focus. This runs on every Loaded, not only the first.
			Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
			{
				var control = (Control)sender;
				control.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
			}), DispatcherPriority.Background);
		}

		#endregion

		#region BringIntoViewWhenSelected property

		/// <summary>
		/// The bringintoviewwhenselected property
		/// </summary>
		public static readonly DependencyProperty BringIntoViewWhenSelectedProperty =
			DependencyProperty.RegisterAttached("BringIntoViewWhenSelected", typeof(bool), typeof(FocusExtension),
			new PropertyMetadata(false, OnBringIntoViewWhenSelectedChanged));

		/// <summary>
		/// Gets a value indicating whether [bring into view when selected].
		/// </summary>
		/// <param name="obj">The obj.</param>
		/// <returns>Determines if the TreeViewItem is brought into view</returns>
		public static bool GetBringIntoViewWhenSelected(TreeViewItem obj)
		{
			return (bool)obj.GetValue(BringIntoViewWhenSelectedProperty);
		}

		/// <summary>
		/// Sets the bring into view when selected.
		/// </summary>
		/// <param name="obj">The obj.</param>
		/// <param name="value">if set to <c>true</c> [value].</param>
		public static void SetBringIntoViewWhenSelected(TreeViewItem obj, bool value)
		{
			obj.SetValue(BringIntoViewWhenSelectedProperty, value);
		}

		private static void OnBringIntoViewWhenSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			TreeViewItem item = d as TreeViewItem;
			if (item == null)
			{
				return;
			}

			// Removing the handler first means setting true more than once never adds it twice.
			item.Selected -= Element_Selected;

			if (e.NewValue as bool? == true)
			{
				item.Selected += Element_Selected;
			}
		}

		private static void Element_Selected(object sender, RoutedEventArgs e)
		{
			// Selected bubbles up from child items. Without this check, every ancestor would
			// scroll itself into view as well as the selected node.
			if (sender != e.OriginalSource)
			{
				return;
			}

			TreeViewItem item = sender as TreeViewItem;
			item?.BringIntoView();
		}

		#endregion
	}
}
