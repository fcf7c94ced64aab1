/*
 * Adds an attached bool property to ComboBox that, when true, stops users from changing the
 * selection or text by mouse wheel, keys, typing, popup clicks, item hover, cut or paste, while
 * the box stays enabled. Setting it true recolours the items and attaches preview handlers that
 * mark these inputs handled. Template parts (the popup and the editable text box) are hooked at
 * once if the box is loaded, otherwise on its first Loaded event. Cut and paste bindings added to
 * the editor are recorded per ComboBox so that setting the property false can remove them along
 * with the other handlers.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace LORLEVEX.Utilities.WPF
{
	/// <summary>
	/// Contains logic that Inhibits users from roaming a ComboBox with the mouse wheel/keyboard
	/// </summary>
	public class ComboBoxIsInhibited : DependencyObject
	{
		/// <summary>
		/// Per ComboBox, the editor TextBox plus the cut (Item2) and paste (Item3) bindings
		/// StopCutPaste added to it, kept so the false branch of IsInhibitedPropertyChanged can
		/// remove exactly those bindings.
		/// </summary>
		[SuppressMessage("Comm", "S1450", Justification = "Suppression")]
		private static WeakKeyDictionary<ComboBox, Tuple<TextBox, CommandBinding, CommandBinding>> s_cutPasteCommands = new WeakKeyDictionary<ComboBox, Tuple<TextBox, CommandBinding, CommandBinding>>();

		/// <summary>
		/// Inhibits the Roaming
		/// </summary>
		public static readonly DependencyProperty IsInhibitedProperty =
			DependencyProperty.RegisterAttached("IsInhibited", typeof(bool), typeof(ComboBoxIsInhibited),
			new UIPropertyMetadata(false, IsInhibitedPropertyChanged));

		static ComboBoxIsInhibited()
		{
			// One class handler covers every ComboBoxItem in the application; whether to act is
			// decided per event by looking up the owning ComboBox.
			EventManager.RegisterClassHandler(typeof(ComboBoxItem), UIElement.MouseEnterEvent, new MouseEventHandler(ComboBoxItem_MouseEnter));
		}

		/// <summary>
		/// Gets the is inhibited.
		/// </summary>
		/// <param name="obj">The obj.</param>
		/// <returns></returns>
		public static bool GetIsInhibited(ComboBox obj)
		{
			return (bool)obj.GetValue(IsInhibitedProperty);
		}

		/// <summary>
		/// Sets the is inhibited.
		/// </summary>
		/// <param name="obj">The obj.</param>
		/// <param name="value">if set to <c>true</c> [value].</param>
		public static void SetIsInhibited(ComboBox obj, bool value)
		{
			obj.SetValue(IsInhibitedProperty, value);
		}

		private static void ComboBoxItem_MouseEnter(object sender, MouseEventArgs e)
		{
			// Suppress the mouse enter event if the combobox that owns this item was inhibited
			ComboBoxItem item = sender as ComboBoxItem;
			if (item.IsNull())
			{
				return;
			}

			// Yields null when the item's container is not a ComboBox, and such items are left
			// alone.
			ComboBox parent = ItemsControl.ItemsControlFromItemContainer(item) as ComboBox;
			if (parent.IsNull())
			{
				return;
			}

			if (GetIsInhibited(parent))
			{
				e.Handled = true;
			}
		}

		private static void IsInhibitedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			ComboBox source = sender as ComboBox;
			if (source.IsNull())
			{
				return;
			}

			if ((bool)e.NewValue)
			{
				// Keep items from looking like disabled entries
				source.Resources[SystemColors.WindowBrushKey] = SystemColors.ControlBrush;
				source.Resources[SystemColors.WindowTextBrushKey] = SystemColors.ControlTextBrush;

				// Hook up the handlers required
				source.PreviewTextInput += new TextCompositionEventHandler(Source_PreviewTextInput);
				source.PreviewMouseWheel += new MouseWheelEventHandler(Source_PreviewMouseWheel);
				source.PreviewKeyDown += new KeyEventHandler(Source_PreviewKeyDown);
				source.DropDownOpened += new EventHandler(Source_DropDownOpened);

				// Template parts exist only once loaded; if not yet loaded, the hooks wait for the
				// first Loaded event.
				if (source.IsLoaded)
				{
					StopPopupClicks(source);
					StopCutPaste(source);
					Source_ReLoaded(source, null);
				}
				else
				{
					// Source_SingleLoaded unsubscribes itself after one run, so its popup and
					// template hooks are made only once.
					source.Loaded += new RoutedEventHandler(Source_SingleLoaded);
				}

				// Stays subscribed so the parent key hook is redone on every load, since the box
				// may have a different parent each time.
				source.Loaded += new RoutedEventHandler(Source_ReLoaded);
			}
			else
			{
				// Removing with new delegate instances works because delegates compare equal by
				// target and method.
				source.Resources.Remove(SystemColors.WindowBrushKey);
				source.Resources.Remove(SystemColors.WindowTextBrushKey);
				source.PreviewTextInput -= new TextCompositionEventHandler(Source_PreviewTextInput);
				source.PreviewMouseWheel -= new MouseWheelEventHandler(Source_PreviewMouseWheel);
				source.PreviewKeyDown -= new KeyEventHandler(Source_PreviewKeyDown);
				source.DropDownOpened -= new EventHandler(Source_DropDownOpened);
				source.Loaded -= new RoutedEventHandler(Source_SingleLoaded);
				source.Loaded -= new RoutedEventHandler(Source_ReLoaded);
				// Drops the template-change listener that Source_SingleLoaded adds.
				System.ComponentModel.DependencyPropertyDescriptor.FromProperty(ComboBox.TemplateProperty, typeof(ComboBox))
					.RemoveValueChanged(source, new EventHandler(PreStopCutPaste));

				if (source.IsLoaded || source.Template.IsNotNull())
				{
					Popup popup = (Popup)source.Template.FindName("PART_Popup", source);
					if (popup.IsNotNull())
					{
						popup.PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(Popup_PreviewMouseButton);
						popup.PreviewMouseRightButtonDown -= new MouseButtonEventHandler(Popup_PreviewMouseButton);
					}

					UIElement parent = source.Parent as UIElement;
					if (parent.IsNotNull())
					{
						parent.PreviewKeyDown -= new KeyEventHandler(Source_PreviewKeyDown);
					}

					Tuple<TextBox, CommandBinding, CommandBinding> tuple;
					if (s_cutPasteCommands.TryGetValue(source, out tuple))
					{
						tuple.Item1.CommandBindings.Remove(tuple.Item2);
						tuple.Item1.CommandBindings.Remove(tuple.Item3);
					}
				}
			}
		}

		private static void Source_CanExecuteCut(object sender, CanExecuteRoutedEventArgs e)
		{
			// Reporting CanExecute false and marking it handled disables cut for the editor; the
			// empty Execute handlers only complete the binding.
			e.CanExecute = false;
			e.Handled = true;
		}

		private static void Source_CanExecutePaste(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = false;
			e.Handled = true;
		}

		private static void Source_ExecuteCut(object sender, ExecutedRoutedEventArgs e)
		{
		}

		private static void Source_ExecutePaste(object sender, ExecutedRoutedEventArgs e)
		{
		}

		private static void Source_DropDownOpened(object sender, EventArgs e)
		{
			ComboBox source = sender as ComboBox;
			if (source.IsNull())
			{
				return;
			}

			// Stop clicks while inhibited
			if (!GetIsInhibited(source))
			{
				return;
			}

			// Re-run on each opening; StopPopupClicks unsubscribes before subscribing, so repeated
			// openings never stack handlers.
			StopPopupClicks(source);
		}

		private static void Source_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			ComboBox source = sender as ComboBox;
			if (source.IsNull() || !GetIsInhibited(source))
			{
				return;
			}

			// If the drop down is open, don't mess with the wheel
			if (source.IsDropDownOpen)
			{
				// An open drop-down keeps the wheel so its list can scroll.
				return;
			}

			// Suppress the mouse wheel event
			e.Handled = true;

			// The wheel is swallowed here and re-raised with the same device, timestamp and delta
			// (e.g. 120) on the visual parent, so enclosing scrollers still scroll. A parent that
			// is not a UIElement, ContentElement or UIElement3D, including null, gets nothing.
			MouseWheelEventArgs args = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
			args.RoutedEvent = Mouse.MouseWheelEvent;
			args.Source = source.Parent;

			DependencyObject parent = VisualTreeHelper.GetParent(source);
			if (parent is UIElement)
			{
				((UIElement)parent).RaiseEvent(args);
			}
			else if (parent is ContentElement)
			{
				((ContentElement)parent).RaiseEvent(args);
			}
			else if (parent is UIElement3D)
			{
				((UIElement3D)parent).RaiseEvent(args);
			}
		}

		private static void Source_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			ComboBox source = sender as ComboBox;
			if (source.IsNull() || !GetIsInhibited(source))
			{
				return;
			}

			// Suppress keys that change the current index
			if (e.Key == Key.Down ||
				e.Key == Key.Up ||
				e.Key == Key.Next ||
				e.Key == Key.Prior ||
				e.Key == Key.End ||
				e.Key == Key.Home ||
				e.Key == Key.Space ||
				e.Key == Key.Back ||
				e.Key == Key.Delete)
			{
				// Next and Prior are Page Down and Page Up; Back and Delete are stopped as well,
				// so editable text cannot be erased.
				e.Handled = true;
				return;
			}

			// If the control is not editable, suppress left and right as well
			if (!source.IsEditable)
			{
				// In a non-editable box Left and Right step the selection; in an editable one they
				// only move the caret, so they pass.
				if (e.Key == Key.Right || e.Key == Key.Left)
				{
					e.Handled = true;
					return;
				}
			}

			// If the drop down is open, let Return close it
			if (source.IsDropDownOpen)
			{
				if (e.Key == Key.Return)
				{
					// Handling Return stops the ComboBox's own handling of it; the drop-down is
					// closed directly instead.
					e.Handled = true;
					source.IsDropDownOpen = false;
					return;
				}
				else if (e.Key == Key.Tab)
				{
					// Tab is swallowed while open, so focus cannot leave with the list showing;
					// keys not named in this method pass through.
					e.Handled = true;
					return;
				}
			}
		}

		private static void Source_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			// All text input is swallowed, so typing neither edits the text nor jumps to a
			// matching item.
			e.Handled = true;
		}

		private static void Source_SingleLoaded(object sender, RoutedEventArgs e)
		{
			ComboBox source = sender as ComboBox;
			if (source.IsNull())
			{
				return;
			}

			// Find the popup and hook into clicking
			StopPopupClicks(source);

			// Hook in if the template changes
			System.ComponentModel.DependencyPropertyDescriptor descriptor =
				System.ComponentModel.DependencyPropertyDescriptor.FromProperty(ComboBox.TemplateProperty, typeof(ComboBox));
			// Watches for template replacement so a new editor gets the bindings; the direct call
			// covers the template already applied.
			descriptor.AddValueChanged(source, new EventHandler(PreStopCutPaste));
			PreStopCutPaste(source, EventArgs.Empty);

			source.Loaded -= new RoutedEventHandler(Source_SingleLoaded);
		}

		private static void PreStopCutPaste(object sender, EventArgs e)
		{
			ComboBox source = sender as ComboBox;
			if (source.IsNull())
			{
				return;
			}

			// Deferred through the dispatcher at Render priority rather than run inside the change
			// notification itself.
			source.Dispatcher.BeginInvoke(new Action<ComboBox>(StopCutPaste), System.Windows.Threading.DispatcherPriority.Render, new object[] { source });
		}

		private static void StopCutPaste(ComboBox source)
		{
			// When the template has no element with this name, nothing is bound or recorded.
			TextBox editor = (TextBox)source.Template.FindName("PART_EditableTextBox", source);
			if (editor.IsNotNull())
			{
				CommandBinding cut = new CommandBinding(ApplicationCommands.Cut, Source_ExecuteCut, Source_CanExecuteCut);
				CommandBinding paste = new CommandBinding(ApplicationCommands.Paste, Source_ExecutePaste, Source_CanExecutePaste);
				editor.CommandBindings.Add(paste);
				editor.CommandBindings.Add(cut);

				// Writes to the shared static dictionary are made under its lock.
				lock (s_cutPasteCommands)
				{
					s_cutPasteCommands[source] = new Tuple<TextBox, CommandBinding, CommandBinding>(editor, cut, paste);
				}
			}
		}

		private static void StopPopupClicks(ComboBox source)
		{
			// Find the popup and hook into clicking
			Popup popup = (Popup)source.Template.FindName("PART_Popup", source);
			if (popup.IsNotNull())
			{
				// Remove-then-add leaves exactly one subscription, however often this is called.
				popup.PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(Popup_PreviewMouseButton);
				popup.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(Popup_PreviewMouseButton);

				popup.PreviewMouseRightButtonDown -= new MouseButtonEventHandler(Popup_PreviewMouseButton);
				popup.PreviewMouseRightButtonDown += new MouseButtonEventHandler(Popup_PreviewMouseButton);
			}
		}

		private static void Source_ReLoaded(object sender, RoutedEventArgs e)
		{
			ComboBox source = sender as ComboBox;
			if (source.IsNull())
			{
				return;
			}

			// Find the parent and hook into inputs
			UIElement parent = source.Parent as UIElement;
			if (parent.IsNotNull())
			{
				parent.PreviewKeyDown -= Source_PreviewKeyDown;
				parent.PreviewKeyDown += Source_PreviewKeyDown;
			}
		}

		private static void Popup_PreviewMouseButton(object sender, MouseButtonEventArgs e)
		{
			// Clicks inside the popup are swallowed so no item can be picked, except when the
			// source is the ScrollViewer itself, which keeps scrolling the list possible.
			if (!(e.Source is ScrollViewer))
			{
				e.Handled = true;
			}
		}
	}
}
