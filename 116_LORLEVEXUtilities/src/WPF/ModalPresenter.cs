/*
 * A content control that can be switched into a blocking state, with its own content, string
 * format, template and template selector for what is shown while it blocks. IsBlocking drives the
 * template's visual state. Each change moves the control to the Blocking or NonBlocking state of
 * the BlockingStates group, animated only when IsAnimated is true. Applying a template snaps to
 * the current state without animation. The look comes from the default style keyed by this type,
 * and the Blocking* properties and BlockingFilter are plain storage for that template to bind to.
 */
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF
{
	/// <summary>
	/// These two names are the states the template should define; VisualStateManager.GoToState
	/// returns false and changes nothing when a state is missing.
	/// </summary>
	[TemplateVisualState(
		Name = s_StateNameBlocking,
		GroupName = "BlockingStates")]
	[TemplateVisualState(
		Name = s_StateNameNonBlocking,
		GroupName = "BlockingStates")]
	public sealed class ModalPresenter : ContentControl
	{
		private const string s_StateNameBlocking = "Blocking";
		private const string s_StateNameNonBlocking = "NonBlocking";

		/// <summary>
		/// Static field initializers run in textual order, so each default field declared below a
		/// registration still holds its type default when that registration runs. Any default
		/// changed to a non-default value must be moved above its registration.
		/// </summary>
		public static readonly DependencyProperty IsBlockingProperty = DependencyProperty.Register("IsBlocking", typeof(bool), typeof(ModalPresenter), new PropertyMetadata(s_DefaultIsBlocking, OnIsBlockingChanged));
		private static readonly bool s_DefaultIsBlocking = false;

		public static readonly DependencyProperty BlockingContentProperty = DependencyProperty.Register("BlockingContent", typeof(object), typeof(ModalPresenter), new PropertyMetadata(s_DefaultBlockingContent));
		private static readonly object s_DefaultBlockingContent = null;

		public static readonly DependencyProperty BlockingContentStringFormatProperty = DependencyProperty.Register("BlockingContentStringFormat", typeof(string), typeof(ModalPresenter), new PropertyMetadata(s_DefaultBlockingContentStringFormat));
		private static readonly string s_DefaultBlockingContentStringFormat = null;

		public static readonly DependencyProperty BlockingContentTemplateProperty = DependencyProperty.Register("BlockingContentTemplate", typeof(DataTemplate), typeof(ModalPresenter), new PropertyMetadata(s_DefaultBlockingContentTemplate));
		private static readonly DataTemplate s_DefaultBlockingContentTemplate = null;

		public static readonly DependencyProperty BlockingContentTemplateSelectorProperty = DependencyProperty.Register("BlockingContentTemplateSelector", typeof(DataTemplateSelector), typeof(ModalPresenter), new PropertyMetadata(s_DefaultBlockingContentTemplateSelector));
		private static readonly DataTemplateSelector s_DefaultBlockingContentTemplateSelector = null;

		public static readonly DependencyProperty BlockingFilterProperty = DependencyProperty.Register("BlockingFilter", typeof(object), typeof(ModalPresenter), new PropertyMetadata(s_DefaultBlockingFilter));
		private static readonly object s_DefaultBlockingFilter = null;

		public static readonly DependencyProperty IsAnimatedProperty = DependencyProperty.Register("IsAnimated", typeof(bool), typeof(ModalPresenter), new PropertyMetadata(s_DefaultIsAnimated));
		private static readonly bool s_DefaultIsAnimated = false;

		/// <summary>
		/// Fires for every change of IsBlocking, whether from code, bindings or styles, and reads
		/// IsAnimated at that moment to decide whether transitions play.
		/// </summary>
		private static void OnIsBlockingChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			ModalPresenter d = (ModalPresenter)obj;
			d.UpdateState(d.IsAnimated);
		}

		static ModalPresenter()
		{
			// Makes the control pick up the default style keyed by its own type, which is where
			// its template and states come from.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
				typeof(ModalPresenter), new FrameworkPropertyMetadata(typeof(ModalPresenter)));
		}

		private void UpdateState(bool useAnimations)
		{
			string state = IsBlocking ? s_StateNameBlocking : s_StateNameNonBlocking;
			VisualStateManager.GoToState(this, state, useAnimations);
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// The template's state groups exist only after it is applied, so the current state is
			// set here without animation; a presenter that starts blocked shows it at once.
			UpdateState(false);
		}

		public bool IsBlocking
		{
			get { return (bool)GetValue(IsBlockingProperty); }
			set { SetValue(IsBlockingProperty, value); }
		}

		public object BlockingContent
		{
			get { return GetValue(BlockingContentProperty); }
			set { SetValue(BlockingContentProperty, value); }
		}

		public string BlockingContentStringFormat
		{
			get { return (string)GetValue(BlockingContentStringFormatProperty); }
			set { SetValue(BlockingContentStringFormatProperty, value); }
		}

		public DataTemplate BlockingContentTemplate
		{
			get { return (DataTemplate)GetValue(BlockingContentTemplateProperty); }
			set { SetValue(BlockingContentTemplateProperty, value); }
		}

		public DataTemplateSelector BlockingContentTemplateSelector
		{
			get { return (DataTemplateSelector)GetValue(BlockingContentTemplateSelectorProperty); }
			set { SetValue(BlockingContentTemplateSelectorProperty, value); }
		}

		/// <summary>
		/// Stored as any object; nothing in this class interprets it.
		/// </summary>
		public object BlockingFilter
		{
			get { return GetValue(BlockingFilterProperty); }
			set { SetValue(BlockingFilterProperty, value); }
		}

		/// <summary>
		/// Only consulted when IsBlocking changes; toggling IsAnimated alone does not move the
		/// state.
		/// </summary>
		public bool IsAnimated
		{
			get { return (bool)GetValue(IsAnimatedProperty); }
			set { SetValue(IsAnimatedProperty, value); }
		}
	}
}
