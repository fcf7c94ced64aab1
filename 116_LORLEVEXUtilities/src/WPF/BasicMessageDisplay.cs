/*
 * Shows a BasicMessage through a templated control whose button container is the
 * PART_ButtonsContainer part. A click from any button inside that container bubbles to one
 * handler, which stores the clicked button's tag as the message's Response. When the control
 * loads, it moves keyboard focus forward and, if focus lands within the buttons, moves it on from
 * the first default button that has a generated container.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORLEVEX.Utilities.WPF
{
	[TemplatePart(Name = "PART_ButtonsContainer", Type = typeof(ItemsControl))]
	public class BasicMessageDisplay : ContentControl
	{
		ItemsControl m_buttonContainer;

		/// <summary>
		/// The base message.
		/// </summary>
		public BasicMessage BasicMessage
		{
			get { return (BasicMessage)GetValue(BasicMessageProperty); }
			set { SetValue(BasicMessageProperty, value); }
		}

		public static readonly DependencyProperty BasicMessageProperty =
				DependencyProperty.Register("BasicMessage",
						typeof(BasicMessage),
						typeof(BasicMessageDisplay),
						new UIPropertyMetadata((d, e) => ((BasicMessageDisplay)d).OnBasicMessageChanged((BasicMessage)e.OldValue, (BasicMessage)e.NewValue)));

		protected virtual void OnBasicMessageChanged(BasicMessage oldValue, BasicMessage newValue)
		{
		}

		static BasicMessageDisplay()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(BasicMessageDisplay),
					new FrameworkPropertyMetadata(typeof(BasicMessageDisplay)));
		}

		#region Overrides

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// The template must supply this part as an ItemsControl, or the cast or the handler
			// registration throws.
			m_buttonContainer = (ItemsControl)Template.FindName("PART_ButtonsContainer", this);
			m_buttonContainer.AddHandler(Button.ClickEvent, new RoutedEventHandler(OnChildButtonClicked));

			Loaded += new RoutedEventHandler(BasicMessageDisplay_Loaded);
		}

        void BasicMessageDisplay_Loaded(object sender, RoutedEventArgs e)
        {
			MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
			if (m_buttonContainer.IsKeyboardFocusWithin)
			{
				// Only the first default button with a generated container is used, because the
				// loop stops there.
				foreach (MessageInputButtonData buttonData in this.BasicMessage.Buttons)
				{
					if (buttonData.IsDefault)
					{
						UIElement defaultButton = m_buttonContainer.ItemContainerGenerator.ContainerFromItem(buttonData) as UIElement;
						if (defaultButton != null)
						{
							defaultButton.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
							break;
						}
					}
				}
			}
        }

        // Any button that is defined in the message input will be a
        // child in the visual tree.  Therefore they will all bubble up here.
		private void OnChildButtonClicked(object sender, RoutedEventArgs e)
		{
			var source = e.OriginalSource as Button;

			// Each button's Tag must hold a MessageInputButtons value, or the unboxing cast
			// throws.
			var selectedButton = (MessageInputButtons)((source).Tag);
			this.BasicMessage.Response = selectedButton;
		}

        #endregion Overrides
    }
}
