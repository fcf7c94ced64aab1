/*
 * An Expander whose template can supply a PART_Background element. Clicking that element takes
 * keyboard focus and, depending on IsExpandedOnBackgroundClick and IsCollapsedOnBackgroundClick,
 * opens or closes the control. Expansion is mirrored into the AnimatableExpanded and
 * AnimatableCollapsed visual states: applying a template jumps there without transitions, and
 * later IsExpanded changes animate only when IsAnimated is set. OnApplyTemplate rewires the
 * background handler for each applied template and turns on FocusExtension's focus-within
 * tracking, which the click handler queries. The Toggle*, CornerRadius and ShowToggleButton
 * properties only store values; no code in this class reads them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORLEVEX.Utilities.WPF
{
    [TemplatePart(Name = s_PartNameBackground, Type = typeof(ContentControl))]
    [TemplateVisualState(GroupName = "AnimatableExpansionStates", Name = s_StateNameExpanded)]
    [TemplateVisualState(GroupName = "AnimatableExpansionStates", Name = s_StateNameCollapsed)]
    public sealed class SwapExpander : Expander
    {
        private const string s_StateNameExpanded = "AnimatableExpanded";
        private const string s_StateNameCollapsed = "AnimatableCollapsed";

        private const string s_PartNameBackground = "PART_Background";

        /// <summary>
        /// The background part that currently carries the click handler, kept so the handler can be
        /// detached when a new template swaps the part.
        /// </summary>
        private UIElement m_partBackground;

        /// <summary>
        /// Static initializers run in textual order, so each registration reads its s_Default field
        /// before that field's own initializer runs. The metadata therefore receives the field's
        /// zero value, which here matches every initializer: null, Left, Top, empty Thickness and
        /// CornerRadius, and false.
        /// </summary>
        public static readonly DependencyProperty ToggleStyleProperty = DependencyProperty.Register("ToggleStyle", typeof(Style), typeof(SwapExpander), new PropertyMetadata(s_DefaultToggleStyle));
        private static readonly Style s_DefaultToggleStyle = null;

        public static readonly DependencyProperty ToggleDockProperty = DependencyProperty.Register("ToggleDock", typeof(Dock), typeof(SwapExpander), new PropertyMetadata(s_DefaultToggleDock));
        private static readonly Dock s_DefaultToggleDock = Dock.Left;

        public static readonly DependencyProperty ToggleHorizontalAlignmentProperty =
            DependencyProperty.Register("ToggleHorizontalAlignment", typeof(HorizontalAlignment), typeof(SwapExpander), new PropertyMetadata(s_DefaultToggleHorizontalAlignment));
        private static readonly HorizontalAlignment s_DefaultToggleHorizontalAlignment = HorizontalAlignment.Left;

        public static readonly DependencyProperty ToggleVerticalAlignmentProperty =
            DependencyProperty.Register("ToggleVerticalAlignment", typeof(VerticalAlignment), typeof(SwapExpander), new PropertyMetadata(s_DefaultToggleVerticalAlignment));
        private static readonly VerticalAlignment s_DefaultToggleVerticalAlignment = VerticalAlignment.Top;

        public static readonly DependencyProperty ToggleMarginProperty = DependencyProperty.Register("ToggleMargin", typeof(Thickness), typeof(SwapExpander), new PropertyMetadata(s_DefaultToggleMargin));
        private static readonly Thickness s_DefaultToggleMargin = new Thickness();

        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(SwapExpander), new PropertyMetadata(s_DefaultCornerRadius));
        private static readonly CornerRadius s_DefaultCornerRadius = new CornerRadius();

        public static readonly DependencyProperty IsAnimatedProperty = DependencyProperty.Register("IsAnimated", typeof(bool), typeof(SwapExpander), new PropertyMetadata(s_DefaultIsAnimated));
        private static readonly bool s_DefaultIsAnimated = false;

        public static readonly DependencyProperty IsExpandedOnBackgroundClickProperty = DependencyProperty.Register("IsExpandedOnBackgroundClick", typeof(bool), typeof(SwapExpander), new PropertyMetadata(s_DefaultIsExpandedOnBackgroundClick));
        private static readonly bool s_DefaultIsExpandedOnBackgroundClick = false;

        public static readonly DependencyProperty IsCollapsedOnBackgroundClickProperty = DependencyProperty.Register("IsCollapsedOnBackgroundClick", typeof(bool), typeof(SwapExpander), new PropertyMetadata(s_DefaultIsCollapsedOnBackgroundClick));
        private static readonly bool s_DefaultIsCollapsedOnBackgroundClick = false;


        /// <summary>
        /// Defaults to true.
        /// </summary>
        public static readonly DependencyProperty ShowToggleButtonProperty = DependencyProperty.Register("ShowToggleButton", typeof(bool), typeof(SwapExpander), new FrameworkPropertyMetadata(true));


        static SwapExpander()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SwapExpander), new FrameworkPropertyMetadata(typeof(SwapExpander)));
            // Overriding IsExpanded's metadata for this type routes expansion changes through
            // OnIsExpandedChanged, which picks the visual state.
            IsExpandedProperty.OverrideMetadata(typeof(SwapExpander), new FrameworkPropertyMetadata(OnIsExpandedChanged));
        }

        private static void OnIsExpandedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var expander = (SwapExpander)obj;
            expander.UpdateVisualState(expander.IsAnimated);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Passing false makes an applied template snap to the current state without playing
            // transitions.
            UpdateVisualState(false);
            UpdateButtonEvents();
            FocusExtension.SetObserveFocusWithinAnyPart(this, true);
        }

        private void UpdateVisualState(bool useAnimations)
        {
            string state = IsExpanded ? s_StateNameExpanded : s_StateNameCollapsed;

            VisualStateManager.GoToState(this, state, useAnimations);
        }

        private void UpdateButtonEvents()
        {
            if (Template != null)
            {
                UpdateControlPartClickEvent(s_PartNameBackground, ref m_partBackground, ControlBackgroundClicked);
            }
        }

        /// <summary>
        /// Looks the part up by name in the applied template and moves the handler from the old
        /// element to the new one only when they differ. This keeps a re-applied template from
        /// subscribing twice, and a missing part leaves nothing subscribed.
        /// </summary>
        private void UpdateControlPartClickEvent(string partName, ref UIElement oldControl, MouseButtonEventHandler eventHandler)
        {
            var control = Template.FindName(partName, this) as UIElement;

            if (control != oldControl)
            {
                if (oldControl != null)
                    oldControl.MouseLeftButtonDown -= eventHandler;

                oldControl = control;

                if (oldControl != null)
                    oldControl.MouseLeftButtonDown += eventHandler;
            }
        }

        /// <summary>
        /// Fits MouseButtonEventHandler through parameter contravariance. Focus is taken only when
        /// it does not already sit inside one of the control's parts, so a background click does
        /// not move focus that is already within the control.
        /// </summary>
        private void ControlBackgroundClicked(object sender, RoutedEventArgs e)
        {
            if (!FocusExtension.GetIsKeyboardFocusWithinAnyPart(this))
                Keyboard.Focus(this);

            // Each flag acts only in its own direction; with both off, the click only handles
            // focus.
            if (IsExpanded)
            {
                if (IsCollapsedOnBackgroundClick)
                    IsExpanded = false;
            }
            else
            {
                if (IsExpandedOnBackgroundClick)
                    IsExpanded = true;
            }

            // Marking the press handled stops it from bubbling on to ancestor elements.
            e.Handled = true;
        }

        public Style ToggleStyle
        {
            get { return (Style)GetValue(ToggleStyleProperty); }
            set { SetValue(ToggleStyleProperty, value); }
        }

        public Dock ToggleDock
        {
            get { return (Dock)GetValue(ToggleDockProperty); }
            set { SetValue(ToggleDockProperty, value); }
        }

        public HorizontalAlignment ToggleHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(ToggleHorizontalAlignmentProperty); }
            set { SetValue(ToggleHorizontalAlignmentProperty, value); }
        }

        public VerticalAlignment ToggleVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(ToggleVerticalAlignmentProperty); }
            set { SetValue(ToggleVerticalAlignmentProperty, value); }
        }

        public Thickness ToggleMargin
        {
            get { return (Thickness)GetValue(ToggleMarginProperty); }
            set { SetValue(ToggleMarginProperty, value); }
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public bool IsAnimated
        {
            get { return (bool)GetValue(IsAnimatedProperty); }
            set { SetValue(IsAnimatedProperty, value); }
        }

        public bool IsExpandedOnBackgroundClick
        {
            get { return (bool)GetValue(IsExpandedOnBackgroundClickProperty); }
            set { SetValue(IsExpandedOnBackgroundClickProperty, value); }
        }

        public bool IsCollapsedOnBackgroundClick
        {
            get { return (bool)GetValue(IsCollapsedOnBackgroundClickProperty); }
            set { SetValue(IsCollapsedOnBackgroundClickProperty, value); }
        }

        public bool ShowToggleButton
        {
            get { return (bool)GetValue(ShowToggleButtonProperty); }
            set { SetValue(ShowToggleButtonProperty, value); }
        }
    }
}
