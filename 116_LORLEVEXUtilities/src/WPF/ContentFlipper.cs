// -------------------------------------------- ContentFlipper.cs --------------------------------------------

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;



namespace LORLEVEX.Utilities.WPF
{
	/// <summary>
	/// ContentFlipper consists of two UserControls. One in front of the other.
	/// It animates content with help of a simple 3 sided cube.
	/// </summary>
	[TemplatePart(Name = "PART_MainContent", Type = typeof(Control))]
	[TemplatePart(Name = "PART_Viewport", Type = typeof(Viewport3D))]
	[TemplatePart(Name = "PART_Storyboard", Type = typeof(Storyboard))]
	[TemplatePart(Name = "PART_VisualA", Type = typeof(Viewport2DVisual3D))]
	[TemplatePart(Name = "PART_VisualB", Type = typeof(Viewport2DVisual3D))]
	[TemplatePart(Name = "PART_RotateA", Type = typeof(AxisAngleRotation3D))]
	[TemplatePart(Name = "PART_RotateB", Type = typeof(AxisAngleRotation3D))]
	public class ContentFlipper : ContentControl
	{
		#region Private Members

		// Content groups
		private static ContentGroup PublicGroup;
		private static ContentGroupKey MainGroup;
		private static ContentGroupKey SideAGroup;
		private static ContentGroupKey SideBGroup;

		// Control template member(s)
		internal Viewport3D m_viewport;

		/// <summary>
		/// Indicates whether the storyboard is active.
		/// </summary>
		bool IsStoryboardActive { get; set; }

		// Flip props
		private FlipDirection m_currentDirection;
		private bool m_currentReverse;
		private TimeSpan m_currentTime = TimeSpan.Zero;
		private object m_flipLock = new object();

		// Flip animation storyboard props
		private Storyboard m_flipStoryboard;
		private Viewport2DVisual3D m_visualA;
		private Viewport2DVisual3D m_visualB;
		private AxisAngleRotation3D m_rotateA;
		private AxisAngleRotation3D m_rotateB;

		// Content template part(s)
		private Control m_mainContent;

		// Effort reducing props
		private bool m_beginUpdatedCalled;

		#endregion

		#region FlipDirection DependencyProperty

		/// <summary>
		/// Identifies the <see cref="FlipDirection"/> DependencyProperty.
		/// Indicates how ContentFlipper should flip. By default it is Down.
		/// Its DependencyProperty, can be bound two-way.
		/// </summary>
		public static readonly DependencyProperty FlipDirectionProperty =
			DependencyProperty.Register("FlipDirection", typeof(FlipDirection), typeof(ContentFlipper),
				new FrameworkPropertyMetadata(FlipDirection.Down, OnFlipDirectionChanged, CoerceFlipDirection));

		/// <summary>
		/// CLR property accessor for the <see cref="FlipDirection"/> DependencyProperty.
		/// </summary>
		[Bindable(true)]
		public FlipDirection FlipDirection
		{
			get { return (FlipDirection)GetValue(FlipDirectionProperty); }
			set { SetValue(FlipDirectionProperty, value); }
		}

		/// <summary>
		/// Called when the value of the <see cref="FlipDirection"/> DependencyProperty changes.
		/// </summary>
		/// <param name="d">Control that implicitly started listening for change in this property.</param>
		/// <param name="e">Property change data with OldValue vs NewValue.</param>
		private static void OnFlipDirectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((ContentFlipper)d).OnFlipDirectionChanged((FlipDirection)e.OldValue, (FlipDirection)e.NewValue);
		}

		/// <summary>
		/// Invoked right before processing and raising events for the <see cref="FlipDirection"/> DependencyProperty.
		/// </summary>
		/// <param name="d">Instance of this control type.</param>
		/// <param name="baseValue">Not yet coerced new value of this property.</param>
		/// <returns>New value to apply on the DependencyProperty.</returns>
		private static object CoerceFlipDirection(DependencyObject d, object baseValue)
		{
			return ((ContentFlipper)d).CoerceFlipDirection((FlipDirection)baseValue);
		}

		/// <summary>
		/// Allows changes to be made on a change of <see cref="FlipDirection"/>.
		/// </summary>
		/// <param name="oldValue">Old value of <see cref="FlipDirection"/>.</param>
		/// <param name="newValue">New value of <see cref="FlipDirection"/>.</param>
		protected virtual void OnFlipDirectionChanged(FlipDirection oldValue, FlipDirection newValue)
		{
		}

		/// <summary>
		/// By overriding we can apply additional changes to the coerced <see cref="FlipDirection"/>.
		/// </summary>
		protected virtual FlipDirection CoerceFlipDirection(FlipDirection value)
		{
			// Values outside the enumeration fall back to Down, the default.
			if (!Enum.IsDefined(typeof(FlipDirection), value)) return FlipDirection.Down;
			return value;
		}

		#endregion

		#region FlipPadding DependencyProperty

		/// <summary>
		/// Identifies the <see cref="FlipPadding"/> DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty FlipPaddingProperty =
			DependencyProperty.Register("FlipPadding", typeof(double), typeof(ContentFlipper),
				new FrameworkPropertyMetadata(30.0, OnFlipPaddingChanged, CoerceFlipPadding));

		/// <summary>
		/// CLR property accessor for the <see cref="FlipPadding"/> DependencyProperty.
		/// </summary>
		[Bindable(true)]
		public double FlipPadding
		{
			get { return (double)GetValue(FlipPaddingProperty); }
			set { SetValue(FlipPaddingProperty, value); }
		}

		/// <summary>
		/// Called when the value of the <see cref="FlipPadding"/> DependencyProperty changes.
		/// </summary>
		/// <param name="d">Control that implicitly started listening for change in this property.</param>
		/// <param name="e">Property change data with OldValue vs NewValue.</param>
		private static void OnFlipPaddingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((ContentFlipper)d).OnFlipPaddingChanged((double)e.OldValue, (double)e.NewValue);
		}

		/// <summary>
		/// Invoked right before processing and raising events for the <see cref="FlipPadding"/> DependencyProperty.
		/// </summary>
		/// <param name="d">Instance of this control type.</param>
		/// <param name="baseValue">Not yet coerced new value of this property.</param>
		/// <returns>New value to apply on the DependencyProperty.</returns>
		private static object CoerceFlipPadding(DependencyObject d, object baseValue)
		{
			return ((ContentFlipper)d).CoerceFlipPadding((double)baseValue);
		}

		/// <summary>
		/// Allows changes to be made on a change of <see cref="FlipPadding"/>.
		/// </summary>
		/// <param name="oldValue">Old value of <see cref="FlipPadding"/>.</param>
		/// <param name="newValue">New value of <see cref="FlipPadding"/>.</param>
		protected virtual void OnFlipPaddingChanged(double oldValue, double newValue)
		{
		}

		/// <summary>
		/// By overriding we can apply additional changes to the coerced <see cref="FlipPadding"/>.
		/// </summary>
		protected virtual double CoerceFlipPadding(double value)
		{
			// Negative padding is taken as zero. Zero itself is allowed but gives degenerate
			// geometry, which the calculations replace with fallbacks.
			if (value < 0.0) return 0.0;

			return value;
		}

		#endregion

		#region Property Content

		/// <summary>
		/// CLR property accessor for the <see cref="SideAContent" /> ReadOnly DependencyProperty.
		/// </summary>
		public object SideAContent
		{
			[DebuggerStepThrough]
			get { return GetValue(SideAContentProperty); }
		}

		/// <summary>
		/// Indicates the DependencyPropertyKey.Identifier of 
		/// the <see cref="SideAContent" /> ReadOnly DependencyProperty.
		/// </summary>
		private static readonly DependencyPropertyKey SideAContentPropertyKey =
			DependencyProperty.RegisterReadOnly("SideAContent", typeof(object), typeof(ContentFlipper),
				new UIPropertyMetadata(null));

		/// <summary>
		/// Identifies the DependencyProperty of the <see cref="SideAContent" /> ReadOnly DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty SideAContentProperty = SideAContentPropertyKey.DependencyProperty;

		/// <summary>
		/// CLR property accessor for the <see cref="SideAContentTemplate" /> ReadOnly DependencyProperty.
		/// </summary>
		public DataTemplate SideAContentTemplate
		{
			[DebuggerStepThrough]
			get { return (DataTemplate)GetValue(SideAContentTemplateProperty); }
		}

		/// <summary>
		/// Indicates the DependencyPropertyKey.Identifier of 
		/// the <see cref="SideAContentTemplate" /> ReadOnly DependencyProperty.
		/// </summary>
		private static readonly DependencyPropertyKey SideAContentTemplatePropertyKey =
			DependencyProperty.RegisterReadOnly("SideAContentTemplate", typeof(DataTemplate), typeof(ContentFlipper),
				new UIPropertyMetadata(null));

		/// <summary>
		/// Identifies the DependencyProperty of the <see cref="SideAContentTemplate" /> ReadOnly DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty SideAContentTemplateProperty =
			SideAContentTemplatePropertyKey.DependencyProperty;

		/// <summary>
		/// CLR property accessor for the <see cref="SideAContentTemplateSelector" /> ReadOnly DependencyProperty.
		/// </summary>
		public DataTemplateSelector SideAContentTemplateSelector
		{
			[DebuggerStepThrough]
			get { return (DataTemplateSelector)GetValue(SideAContentTemplateSelectorProperty); }
		}

		/// <summary>
		/// Indicates the DependencyPropertyKey.Identifier of 
		/// the <see cref="SideAContentTemplateSelector" /> ReadOnly DependencyProperty.
		/// </summary>
		private static readonly DependencyPropertyKey SideAContentTemplateSelectorPropertyKey =
			DependencyProperty.RegisterReadOnly("SideAContentTemplateSelector", typeof(DataTemplateSelector),
				typeof(ContentFlipper), new UIPropertyMetadata(null));

		/// <summary>
		/// Identifies the DependencyProperty of the <see cref="SideAContentTemplateSelector" /> 
		/// ReadOnly DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty SideAContentTemplateSelectorProperty =
			SideAContentTemplateSelectorPropertyKey.DependencyProperty;

		/// <summary>
		/// CLR property accessor for the <see cref="SideAContentStringFormat" /> ReadOnly DependencyProperty.
		/// </summary>
		public string SideAContentStringFormat
		{
			[DebuggerStepThrough]
			get { return (string)GetValue(SideAContentStringFormatProperty); }
		}

		/// <summary>
		/// Indicates the DependencyPropertyKey.Identifier of 
		/// the <see cref="SideAContentStringFormat" /> ReadOnly DependencyProperty.
		/// </summary>
		private static readonly DependencyPropertyKey SideAContentStringFormatPropertyKey =
			DependencyProperty.RegisterReadOnly("SideAContentStringFormat", typeof(string), typeof(ContentFlipper),
				new UIPropertyMetadata(null));

		/// <summary>
		/// Identifies the DependencyProperty of the <see cref="SideAContentStringFormat" /> ReadOnly DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty SideAContentStringFormatProperty =
			SideAContentStringFormatPropertyKey.DependencyProperty;

		/// <summary>
		/// CLR property accessor for the <see cref="SideBContent" /> ReadOnly DependencyProperty.
		/// </summary>
		public object SideBContent
		{
			[DebuggerStepThrough]
			get { return GetValue(SideBContentProperty); }
		}

		/// <summary>
		/// Indicates the DependencyPropertyKey.Identifier of 
		/// the <see cref="SideBContent" /> ReadOnly DependencyProperty.
		/// </summary>
		private static readonly DependencyPropertyKey SideBContentPropertyKey =
			DependencyProperty.RegisterReadOnly("SideBContent", typeof(object), typeof(ContentFlipper),
				new UIPropertyMetadata(null));

		/// <summary>
		/// Identifies the DependencyProperty of the <see cref="SideBContent" /> ReadOnly DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty SideBContentProperty =
			SideBContentPropertyKey.DependencyProperty;

		/// <summary>
		/// CLR property accessor for the <see cref="SideBContentTemplate" /> ReadOnly DependencyProperty.
		/// </summary>
		public DataTemplate SideBContentTemplate
		{
			[DebuggerStepThrough]
			get { return (DataTemplate)GetValue(SideBContentTemplateProperty); }
		}

		/// <summary>
		/// Indicates the DependencyPropertyKey.Identifier of 
		/// the <see cref="SideBContentTemplate" /> ReadOnly DependencyProperty.
		/// </summary>
		private static readonly DependencyPropertyKey SideBContentTemplatePropertyKey =
			DependencyProperty.RegisterReadOnly("SideBContentTemplate", typeof(DataTemplate), typeof(ContentFlipper),
				new UIPropertyMetadata(null));

		/// <summary>
		/// Identifies the DependencyProperty of the <see cref="SideBContentTemplate" /> ReadOnly DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty SideBContentTemplateProperty =
			SideBContentTemplatePropertyKey.DependencyProperty;

		/// <summary>
		/// CLR property accessor for the <see cref="SideBContentTemplateSelector" /> ReadOnly DependencyProperty.
		/// </summary>
		public DataTemplateSelector SideBContentTemplateSelector
		{
			[DebuggerStepThrough]
			get { return (DataTemplateSelector)GetValue(SideBContentTemplateSelectorProperty); }
		}

		/// <summary>
		/// Indicates the DependencyPropertyKey.Identifier of 
		/// the <see cref="SideBContentTemplateSelector" /> ReadOnly DependencyProperty.
		/// </summary>
		private static readonly DependencyPropertyKey SideBContentTemplateSelectorPropertyKey =
			DependencyProperty.RegisterReadOnly("SideBContentTemplateSelector", typeof(DataTemplateSelector),
				typeof(ContentFlipper), new UIPropertyMetadata(null));

		/// <summary>
		/// Identifies the DependencyProperty of the <see cref="SideBContentTemplateSelector" />
		/// ReadOnly DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty SideBContentTemplateSelectorProperty =
			SideBContentTemplateSelectorPropertyKey.DependencyProperty;

		/// <summary>
		/// CLR property accessor for the <see cref="SideBContentStringFormat" /> ReadOnly DependencyProperty.
		/// </summary>
		public string SideBContentStringFormat
		{
			[DebuggerStepThrough]
			get { return (string)GetValue(SideBContentStringFormatProperty); }
		}

		/// <summary>
		/// Indicates the DependencyPropertyKey.Identifier of 
		/// the <see cref="SideBContentStringFormat" /> ReadOnly DependencyProperty.
		/// </summary>
		private static readonly DependencyPropertyKey SideBContentStringFormatPropertyKey =
			DependencyProperty.RegisterReadOnly("SideBContentStringFormat", typeof(string), typeof(ContentFlipper),
				new UIPropertyMetadata(null));

		/// <summary>
		/// Identifies the DependencyProperty of the <see cref="SideBContentStringFormat" /> ReadOnly DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty SideBContentStringFormatProperty =
			SideBContentStringFormatPropertyKey.DependencyProperty;

		/// <summary>
		/// CLR property accessor for the <see cref="MainContent" /> ReadOnly DependencyProperty.
		/// </summary>
		public object MainContent
		{
			[DebuggerStepThrough]
			get { return GetValue(MainContentProperty); }
		}

		/// <summary>
		/// Indicates the DependencyPropertyKey.Identifier of 
		/// the <see cref="MainContent" /> ReadOnly DependencyProperty.
		/// </summary>
		private static readonly DependencyPropertyKey MainContentPropertyKey =
			DependencyProperty.RegisterReadOnly("MainContent", typeof(object), typeof(ContentFlipper),
				new UIPropertyMetadata(null));

		/// <summary>
		/// Identifies the DependencyProperty of the <see cref="MainContent" /> ReadOnly DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty MainContentProperty =
			MainContentPropertyKey.DependencyProperty;

		/// <summary>
		/// CLR property accessor for the <see cref="MainContentTemplate" /> ReadOnly DependencyProperty.
		/// </summary>
		public DataTemplate MainContentTemplate
		{
			[DebuggerStepThrough]
			get { return (DataTemplate)GetValue(MainContentTemplateProperty); }
		}

		/// <summary>
		/// Indicates the DependencyPropertyKey.Identifier of 
		/// the <see cref="MainContentTemplate" /> ReadOnly DependencyProperty.
		/// </summary>
		private static readonly DependencyPropertyKey MainContentTemplatePropertyKey =
			DependencyProperty.RegisterReadOnly("MainContentTemplate", typeof(DataTemplate), typeof(ContentFlipper),
				new UIPropertyMetadata(null));

		/// <summary>
		/// Identifies the DependencyProperty of the <see cref="MainContentTemplate" /> ReadOnly DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty MainContentTemplateProperty =
			MainContentTemplatePropertyKey.DependencyProperty;

		/// <summary>
		/// CLR property accessor for the <see cref="MainContentTemplateSelector" /> ReadOnly DependencyProperty.
		/// </summary>
		public DataTemplateSelector MainContentTemplateSelector
		{
			[DebuggerStepThrough]
			get { return (DataTemplateSelector)GetValue(MainContentTemplateSelectorProperty); }
		}

		/// <summary>
		/// Indicates the DependencyPropertyKey.Identifier of 
		/// the <see cref="MainContentTemplateSelector" /> ReadOnly DependencyProperty.
		/// </summary>
		private static readonly DependencyPropertyKey MainContentTemplateSelectorPropertyKey =
			DependencyProperty.RegisterReadOnly("MainContentTemplateSelector", typeof(DataTemplateSelector),
				typeof(ContentFlipper), new UIPropertyMetadata(null));

		/// <summary>
		/// Identifies the DependencyProperty of the <see cref="MainContentTemplateSelector" /> ReadOnly DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty MainContentTemplateSelectorProperty =
			MainContentTemplateSelectorPropertyKey.DependencyProperty;

		/// <summary>
		/// CLR property accessor for the <see cref="MainContentStringFormat" /> ReadOnly DependencyProperty.
		/// </summary>
		public string MainContentStringFormat
		{
			[DebuggerStepThrough]
			get { return (string)GetValue(MainContentStringFormatProperty); }
		}

		/// <summary>
		/// Indicates the DependencyPropertyKey.Identifier of 
		/// the <see cref="MainContentStringFormat" /> ReadOnly DependencyProperty.
		/// </summary>
		private static readonly DependencyPropertyKey MainContentStringFormatPropertyKey =
			DependencyProperty.RegisterReadOnly("MainContentStringFormat", typeof(string), typeof(ContentFlipper),
				new UIPropertyMetadata(null));

		/// <summary>
		/// Identifies the DependencyProperty of the <see cref="MainContentStringFormat" /> ReadOnly DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty MainContentStringFormatProperty =
			MainContentStringFormatPropertyKey.DependencyProperty;

		#endregion

		#region FlipTime DependencyProperty

		/// <summary>
		/// Identifies the <see cref="FlipTime"/> DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty FlipTimeProperty =
			DependencyProperty.Register("FlipTime", typeof(TimeSpan), typeof(ContentFlipper),
				new FrameworkPropertyMetadata(TimeSpan.FromMilliseconds(400.0), OnFlipTimeChanged, CoerceFlipTime));

		/// <summary>
		/// CLR property accessor for the <see cref="FlipTime"/> DependencyProperty.
		/// </summary>
		[Bindable(true)]
		public TimeSpan FlipTime
		{
			get { return (TimeSpan)GetValue(FlipTimeProperty); }
			set { SetValue(FlipTimeProperty, value); }
		}

		/// <summary>
		/// Called when the value of the <see cref="FlipTime"/> DependencyProperty changes.
		/// </summary>
		/// <param name="d">Control that implicitly started listening for change in this property.</param>
		/// <param name="e">Property change data with OldValue vs NewValue.</param>
		private static void OnFlipTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((ContentFlipper)d).OnFlipTimeChanged((TimeSpan)e.OldValue, (TimeSpan)e.NewValue);
		}

		/// <summary>
		/// Invoked right before processing and raising events for the <see cref="FlipTime"/> DependencyProperty.
		/// </summary>
		/// <param name="d">Instance of this control type.</param>
		/// <param name="baseValue">Not yet coerced new value of this property.</param>
		/// <returns>New value to apply on the DependencyProperty.</returns>
		private static object CoerceFlipTime(DependencyObject d, object baseValue)
		{
			return ((ContentFlipper)d).CoerceFlipTime((TimeSpan)baseValue);
		}

		/// <summary>
		/// Allows changes to be made on a change of <see cref="FlipTime"/>.
		/// </summary>
		/// <param name="oldValue">Old value of <see cref="FlipTime"/>.</param>
		/// <param name="newValue">New value of <see cref="FlipTime"/>.</param>
		protected virtual void OnFlipTimeChanged(TimeSpan oldValue, TimeSpan newValue)
		{
		}

		/// <summary>
		/// By overriding we can apply additional changes to the coerced <see cref="FlipTime"/>.
		/// </summary>
		protected virtual TimeSpan CoerceFlipTime(TimeSpan value)
		{
			// Negative durations are taken as zero.
			if (value < TimeSpan.Zero) return TimeSpan.Zero;

			return value;
		}

		#endregion

		#region BackFlips DependencyProperty

		/// <summary>
		/// Identifies the <see cref="BackFlips"/> DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty BackFlipsProperty =
			DependencyProperty.Register("BackFlips", typeof(HashSet<object>), typeof(ContentFlipper),
				new FrameworkPropertyMetadata(new HashSet<object>(), OnBackFlipsChanged, CoerceBackFlips));

		/// <summary>
		/// CLR property accessor for the <see cref="BackFlips"/> DependencyProperty.
		/// </summary>
		[Bindable(true)]
		public HashSet<object> BackFlips
		{
			get { return (HashSet<object>)GetValue(BackFlipsProperty); }
			set { SetValue(BackFlipsProperty, value); }
		}

		/// <summary>
		/// Called when the value of the <see cref="BackFlips"/> DependencyProperty changes.
		/// </summary>
		/// <param name="d">Control that implicitly started listening for change in this property.</param>
		/// <param name="e">Property change data with OldValue vs NewValue.</param>
		private static void OnBackFlipsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((ContentFlipper)d).OnBackFlipsChanged((HashSet<object>)e.OldValue, (HashSet<object>)e.NewValue);
		}

		/// <summary>
		/// Invoked right before processing and raising events for the <see cref="BackFlips"/> DependencyProperty.
		/// </summary>
		/// <param name="d">Instance of this control type.</param>
		/// <param name="baseValue">Not yet coerced new value of this property.</param>
		/// <returns>New value to apply on the DependencyProperty.</returns>
		private static object CoerceBackFlips(DependencyObject d, object baseValue)
		{
			return ((ContentFlipper)d).CoerceBackFlips((HashSet<object>)baseValue);
		}

		/// <summary>
		/// Allows changes to be made on a change of <see cref="BackFlips"/>.
		/// </summary>
		/// <param name="oldValue">Old value of <see cref="BackFlips"/>.</param>
		/// <param name="newValue">New value of <see cref="BackFlips"/>.</param>
		protected virtual void OnBackFlipsChanged(HashSet<object> oldValue, HashSet<object> newValue)
		{
		}

		/// <summary>
		/// By overriding we can apply additional changes to the coerced <see cref="BackFlips"/>.
		/// </summary>
		protected virtual HashSet<object> CoerceBackFlips(HashSet<object> value)
		{
			// A null set is replaced by an empty one so lookups during a turn never see null.
			if (value.IsNull()) return new HashSet<object>();
			return value;
		}

		#endregion

		/// <summary>
		/// Static constructor to provide hard metadata for this DependencyProperty.
		/// </summary>
		static ContentFlipper()
		{
			// Set metadata for default template
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ContentFlipper),
				new FrameworkPropertyMetadata(typeof(ContentFlipper)));

			// Override default alignment values to be stretched so that the 2DVisual
			// can use the full size of the control
			HorizontalContentAlignmentProperty.OverrideMetadata(typeof(ContentFlipper),
				new FrameworkPropertyMetadata(HorizontalAlignment.Stretch));
			// Stretch lets the 2D visuals use the full size of the control.
			VerticalContentAlignmentProperty.OverrideMetadata(typeof(ContentFlipper),
				new FrameworkPropertyMetadata(VerticalAlignment.Stretch));

			// Group initialization
			PublicGroup =
				new ContentGroup
				{
					Content = ContentProperty,
					ContentTemplate = ContentTemplateProperty,
					ContentTemplateSelector = ContentTemplateSelectorProperty,
					ContentStringFormat = ContentStringFormatProperty
				};

			MainGroup =
				new ContentGroupKey
				{
					Content = MainContentPropertyKey,
					ContentTemplate = MainContentTemplatePropertyKey,
					ContentTemplateSelector = MainContentTemplateSelectorPropertyKey,
					ContentStringFormat = MainContentStringFormatPropertyKey
				};

			SideAGroup =
				new ContentGroupKey
				{
					Content = SideAContentPropertyKey,
					ContentTemplate = SideAContentTemplatePropertyKey,
					ContentTemplateSelector = SideAContentTemplateSelectorPropertyKey,
					ContentStringFormat = SideAContentStringFormatPropertyKey
				};

			SideBGroup =
				new ContentGroupKey
				{
					Content = SideBContentPropertyKey,
					ContentTemplate = SideBContentTemplatePropertyKey,
					ContentTemplateSelector = SideBContentTemplateSelectorPropertyKey,
					ContentStringFormat = SideBContentStringFormatPropertyKey
				};
		}

		/// <summary>
		/// Gives each instance its own <see cref="BackFlips"/> set.
		/// </summary>
		public ContentFlipper()
		{
			SetValue(BackFlipsProperty, new HashSet<object>());
		}

		#region Template

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Look up the template parts
			m_mainContent = (Control)Template.FindName("PART_MainContent", this);
			m_viewport = (Viewport3D)Template.FindName("PART_Viewport", this);
			m_flipStoryboard = (Storyboard)Template.FindName("PART_Storyboard", this);
			m_visualA = (Viewport2DVisual3D)Template.FindName("PART_VisualA", this);
			m_visualB = (Viewport2DVisual3D)Template.FindName("PART_VisualB", this);
			m_rotateA = (AxisAngleRotation3D)Template.FindName("PART_RotateA", this);
			m_rotateB = (AxisAngleRotation3D)Template.FindName("PART_RotateB", this);
			((SideContent_A)((ContentControl)m_visualA.Visual).Content).Owner = this;
			((SideContent_A)((ContentControl)m_visualB.Visual).Content).Owner = this;

			// Subscribed again each time the template is applied, with the storyboard taken from
			// the new template.
			m_flipStoryboard.Completed += Flip_Completed;
		}

		#endregion

		#region Content OnChanged

		protected override void OnContentChanged(object oldContent, object newContent)
		{
			base.OnContentChanged(oldContent, newContent);

			// Without both an old and a new value, before loading or in the designer, there is
			// nothing to animate, so the content goes straight to the main part.
			if (oldContent.IsNull() || newContent.IsNull() || !IsLoaded || WpfDesign.IsDesignMode)
			{
				SetValue(MainContentPropertyKey, newContent);
				return;
			}

			// Several content related properties often change together; the flag merges them into
			// one deferred update so a single turn covers all of them.
			if (!m_beginUpdatedCalled)
			{
				m_beginUpdatedCalled = true;
				// Deferred through the dispatcher so that Content, template, selector and format
				// are all set before their combined state is read.
				Dispatcher.BeginInvoke(new Action(Begin_ContentUpdated));
			}
		}

		protected override void OnContentTemplateChanged(
			DataTemplate oldContentTemplate, DataTemplate newContentTemplate)
		{
			base.OnContentTemplateChanged(oldContentTemplate, newContentTemplate);

			// Template, selector and format changes only animate when there is content to show;
			// otherwise they go straight to the main part.
			if (Content.IsNull() || !IsLoaded || WpfDesign.IsDesignMode)
			{
				SetValue(MainContentTemplatePropertyKey, newContentTemplate);
				return;
			}

			if (!m_beginUpdatedCalled)
			{
				m_beginUpdatedCalled = true;
				Dispatcher.BeginInvoke(new Action(Begin_ContentUpdated));
			}
		}

		protected override void OnContentTemplateSelectorChanged(
			DataTemplateSelector oldContentTemplateSelector, DataTemplateSelector newContentTemplateSelector)
		{
			base.OnContentTemplateSelectorChanged(oldContentTemplateSelector, newContentTemplateSelector);

			if (Content.IsNull() || !IsLoaded || WpfDesign.IsDesignMode)
			{
				SetValue(MainContentTemplateSelectorPropertyKey, newContentTemplateSelector);
				return;
			}

			if (!m_beginUpdatedCalled)
			{
				m_beginUpdatedCalled = true;
				Dispatcher.BeginInvoke(new Action(Begin_ContentUpdated));
			}
		}

		protected override void OnContentStringFormatChanged(
			string oldContentStringFormat, string newContentStringFormat)
		{
			base.OnContentStringFormatChanged(oldContentStringFormat, newContentStringFormat);

			if (Content.IsNull() || !IsLoaded || WpfDesign.IsDesignMode)
			{
				SetValue(MainContentStringFormatPropertyKey, newContentStringFormat);
				return;
			}

			if (!m_beginUpdatedCalled)
			{
				m_beginUpdatedCalled = true;
				Dispatcher.BeginInvoke(new Action(Begin_ContentUpdated));
			}
		}

		#endregion

		#region Flip methods

		/// <summary>
		/// An indication that rotation is away from angle Zero (fulfilling the individual side visibility for arrange).
		/// </summary>
		private bool IsNextVisibleYet
		{
			get
			{
				// A reverse turn moves side A away from 90 degrees toward zero, while a forward
				// turn moves side B from 360 down toward 270; past these thresholds the incoming
				// side has started to show.
				if (m_currentReverse) return m_rotateA.Angle < 90.0;
				return m_rotateB.Angle > 270.0;
			}
		}

		/// <summary>
		/// The current group that holds the state of the visible content side.
		/// </summary>
		private ContentGroup PreviousContentGroup
		{
			// Reverse turns swap the sides' roles: side B holds the outgoing content and side A
			// the incoming one, matching the AutoReverse playback of the same storyboard.
			get { return m_currentReverse ? SideBGroup : SideAGroup; }
		}

		/// <summary>
		/// The next group that holds the state of the future content that will be dispalyed.
		/// </summary>
		private ContentGroup NextContentGroup
		{
			get { return m_currentReverse ? SideAGroup : SideBGroup; }
		}

		private void Begin_ContentUpdated()
		{
			// Cleared first so a property change raised during this update schedules a new pass
			// instead of being lost.
			m_beginUpdatedCalled = false;

			if (!IsStoryboardActive)
			{
				StartFlip(MainGroup, PublicGroup);
				return;
			}

			ContentData new_content = PublicGroup.GetData(this);
			ContentData prev_content = PreviousContentGroup.GetData(this);

			// Content was set back to what the visible side already shows, so the running turn is
			// simply turned around instead of starting a new one.
			if (new_content.Equals(prev_content))
			{
				ReverseFlip();
				return;
			}

			// Once the next side is on screen its content is left alone; EndFlip compares it
			// against the public content and chains another turn if they differ.
			if (!IsNextVisibleYet)
			{
				// Up and Left are already reverse turns, so a back flip request is inverted for
				// them to get the actual direction.
				bool isback = new_content.IsBackFlip(this);

				if (m_currentDirection == FlipDirection.Up || m_currentDirection == FlipDirection.Left)
					isback = !isback;

				// The pending content turns the same way as the running turn, so it only replaces
				// the incoming side without interrupting the animation.
				if (isback == m_currentReverse)
				{
					NextContentGroup.UpdateData(this, new_content);
					return;
				}

				ReverseFlip();
			}
		}

		private void ReverseFlip()
		{
			// Refine the timing settings 
			m_flipStoryboard.Pause();
			long tick = m_flipStoryboard.GetCurrentTime().Ticks;
			TimeSpan flipTime = FlipTime;
			// Rescales the paused storyboard position from the duration the running turn was
			// started with onto the current FlipTime, so a turn keeps its progress when FlipTime
			// changed mid-turn. Example: paused at 100 ms of a 400 ms turn with FlipTime now 800
			// ms gives a seek of 200 ms. m_currentTime must not be zero here or the division
			// throws.
			long seek = tick * flipTime.Ticks / m_currentTime.Ticks;
			m_currentTime = flipTime;
			TimeSpan timeSpanSeek = TimeSpan.FromTicks(seek);

			// Flip the state
			m_currentReverse = !m_currentReverse;
			UpdateFlipDuration(m_currentTime);

			// With AutoReverse the reversed run is measured back from the end of the doubled
			// timeline, so the seek is mirrored. Example: 200 ms into an 800 ms turn becomes 600
			// ms from the end.
			if (m_currentReverse) timeSpanSeek = m_currentTime - timeSpanSeek;
			BeginFlipStoryboard(timeSpanSeek);
		}

		private void BeginFlipStoryboard(TimeSpan seek)
		{
			m_flipStoryboard.AutoReverse = m_currentReverse;
			m_flipStoryboard.Begin();
			IsStoryboardActive = true;

			// Seek is applied after Begin because Begin restarts the timeline at zero. A reverse
			// turn seeks relative to the Duration origin so it plays only the AutoReverse half,
			// running the cube back toward side A.
			m_flipStoryboard.Seek(seek,
				m_currentReverse ? TimeSeekOrigin.Duration : TimeSeekOrigin.BeginTime);
		}

		private void Flip_Completed(object sender, EventArgs e)
		{
			lock (m_flipLock)
			{
				EndFlip();
			}
		}

		private void StartFlip(ContentGroup oldGroup, ContentGroup newGroup)
		{
			if (m_mainContent.IsNull())
				return;

			// Stop any running storyboard
			m_flipStoryboard.Pause();

			// Update current flip state
			m_currentDirection = FlipDirection;
			m_currentTime = FlipTime;
			UpdateFlipDuration(m_currentTime);
			// Up and Left run the same storyboard in reverse; Down and Right run it forward.
			m_currentReverse =
				(m_currentDirection == FlipDirection.Up || m_currentDirection == FlipDirection.Left);

			// Get back state of dependency properties to copy them to the sides
			ContentData prev_content = oldGroup.GetData(this);
			ContentData new_content = newGroup.GetData(this);

			// Contents or templates listed in BackFlips invert the direction picked by
			// FlipDirection.
			if (new_content.IsBackFlip(this)) m_currentReverse = !m_currentReverse;

			// MainContentPart is hidden in order to show the 2DVisual's sides (else visibility)
			m_mainContent.Visibility = Visibility.Hidden;

			// Copy properties to beginning
			MainGroup.UpdateData(this, new ContentData());
			PreviousContentGroup.UpdateData(this, prev_content);
			NextContentGroup.UpdateData(this, new_content);

			// Normally viewport is hidden, unhide it before starting the flip
			m_viewport.Visibility = Visibility.Visible;

			// Setup rotation
			if (m_currentDirection == FlipDirection.Down || m_currentDirection == FlipDirection.Up)
			{
				// Up and Down turns rotate about the X axis; Left and Right turns rotate about the
				// Y axis.
				m_rotateA.Axis = new Vector3D(1.0, 0, 0);
				m_rotateB.Axis = new Vector3D(1.0, 0, 0);
			}
			else
			{
				m_rotateA.Axis = new Vector3D(0, 1.0, 0);
				m_rotateB.Axis = new Vector3D(0, 1.0, 0);
			}

			// Start from beginning
			BeginFlipStoryboard(TimeSpan.Zero);
		}

		private void EndFlip()
		{
			// Stop flip
			m_flipStoryboard.Pause();
			IsStoryboardActive = false;

			// Validate there was no asynchronous update between begin and end
			ContentData a = NextContentGroup.GetData(this);
			ContentData b = PublicGroup.GetData(this);

			// Content changed after the turn settled on its next side, so a chained turn runs from
			// that side to the current public content.
			if (!a.Equals(b))
			{
				StartFlip(NextContentGroup, PublicGroup);
				return;
			}

			// Hide the viewport again
			m_viewport.Visibility = Visibility.Hidden;

			// Clear side content
			SideAGroup.UpdateData(this, new ContentData());
			SideBGroup.UpdateData(this, new ContentData());

			// Copy properties from end to general content
			MainGroup.UpdateData(this, new ContentData
			{
				Content = Content,
				ContentTemplate = ContentTemplate,
				ContentTemplateSelector = ContentTemplateSelector,
				ContentStringFormat = ContentStringFormat
			});

			m_mainContent.Visibility = Visibility.Visible;
		}

		#endregion

		#region Arrange and Guess Dimensions

		protected override Size MeasureOverride(Size constraint)
		{
			// So that everything is initialized to avoid crash at resize since:
			// BUG NOTE: 3D controls like "Viewport2DVisual3D" ignore minwidth and minheight
			UserControl visA = (UserControl)m_visualA.Visual;
			UserControl visB = (UserControl)m_visualB.Visual;
			FrameworkElement visA_Cnt = (FrameworkElement)visA.Content;
			FrameworkElement visB_Cnt = (FrameworkElement)visB.Content;

			int numChildren = VisualChildrenCount;
			
			for (int i = 0; i < numChildren; i++)
			{
				UIElement visual = GetVisualChild(i) as UIElement;
				if (visual.IsNotNull())
					visual.Measure(constraint);
			}

			// Start with main content
			m_mainContent.Measure(constraint);
			// Sides are measured even while hidden, since their sizes feed the arrange and mesh
			// geometry.
			visA.Measure(constraint);
			visB.Measure(constraint);
			m_mainContent.Measure(constraint);

			// The desired size is the largest of the main content and both side contents, so the
			// layout does not jump when a turn starts or ends.
			Size measureSize = ((FrameworkElement)((ContentControl)m_mainContent).Content).DesiredSize;
			measureSize.Width = Math.Max(measureSize.Width, visA_Cnt.DesiredSize.Width);
			measureSize.Width = Math.Max(measureSize.Width, visB_Cnt.DesiredSize.Width);
			measureSize.Height = Math.Max(measureSize.Height, visA_Cnt.DesiredSize.Height);
			measureSize.Height = Math.Max(measureSize.Height, visB_Cnt.DesiredSize.Height);
			
			return measureSize;
		}

		protected override Size ArrangeOverride(Size arrangeBounds)
		{
			bool isVertFlip = (m_currentDirection == FlipDirection.Up || m_currentDirection == FlipDirection.Down);

			// At max angle(i.e 90 deg) the ContentPart must fit within the control
			Rect r1 = new Rect();

			if (isVertFlip)
			{
				double bottompad;
				CalculateCxCy(arrangeBounds, out bottompad);
				// The viewport extends past the control on every side by the padding, so the faces
				// are not clipped at the widest angle.
				r1.X = -FlipPadding;
				r1.Y = -bottompad;
				r1.Width = arrangeBounds.Width + FlipPadding * 2;
				r1.Height = arrangeBounds.Height + bottompad * 2;
			}
			else
			{
				double rightpad;
				// Horizontal turns reuse the vertical formula with width and height swapped.
				CalculateCxCy(new Size(arrangeBounds.Height, arrangeBounds.Width), out rightpad);
				r1.X = -rightpad;
				r1.Y = -FlipPadding;
				r1.Width = arrangeBounds.Width + rightpad * 2;
				r1.Height = arrangeBounds.Height + FlipPadding * 2;
			}

			double Vdist, VrRy, VdRy;
			if (isVertFlip)
			{
				CalculateVxVy(r1.Size, r1.Width, out Vdist, out VdRy, out VrRy);
			}
			else
			{
				CalculateVxVy(new Size(r1.Height, r1.Width), r1.Width, out Vdist, out VdRy, out VrRy);
			}

			Size panelsize = base.ArrangeOverride(arrangeBounds);
			Rect viewParentSize = new Rect(new Point(), arrangeBounds);

			m_viewport.Arrange(r1);

			FrameworkElement visualA = (FrameworkElement)m_visualA.Visual;
			visualA.Arrange(viewParentSize);

			FrameworkElement visualB = (FrameworkElement)m_visualB.Visual;
			visualB.Arrange(viewParentSize);

			panelsize.Width = Math.Max(panelsize.Width, visualA.ActualWidth);
			panelsize.Width = Math.Max(panelsize.Width, visualB.ActualWidth);
			panelsize.Height = Math.Max(panelsize.Height, visualA.ActualHeight);
			panelsize.Height = Math.Max(panelsize.Height, visualB.ActualHeight);

			// Update meshgeometry3d faces of visual.
			// Since arrange can occur many times (i.e. resize), meshgeometry3d can only be rendered
			// with correct guess (parent) size (if render method is at arrange or layout updated etc...)
			RefreshGeometry(visualA, (MeshGeometry3D)m_visualA.Geometry);
			RefreshGeometry(visualB, (MeshGeometry3D)m_visualB.Geometry);

			m_viewport.Camera = GetCamera(r1.Size);

			// A new transform reuses the existing rotation so the running storyboard keeps
			// animating the same AxisAngleRotation3D, and moves the rotation centre back by half
			// the cube depth so the faces turn about the cube's middle.
			m_visualA.Transform = new RotateTransform3D
			{
				Rotation = ((RotateTransform3D)m_visualA.Transform).Rotation,
				CenterZ = -VrRy / 2
			};

			m_visualB.Transform = new RotateTransform3D
			{
				Rotation = ((RotateTransform3D)m_visualB.Transform).Rotation,
				CenterZ = -VrRy / 2
			};

			return panelsize;
		}

		private PerspectiveCamera GetCamera(Size Vxy)
		{
			double Vdist, VrRy, VdRy;
			// The out arguments are passed in a different order from the signature: Vdist receives
			// the computed padding and VdRy receives the distance.
			CalculateVxVy(Vxy, Vxy.Width, out VdRy, out Vdist, out VrRy);

			PerspectiveCamera camera = new PerspectiveCamera();
			// Field of view is chosen so a face one unit wide at distance Vdist exactly fills the
			// view: 2·atan(1/(2·Vdist)) converted to degrees. Example: Vdist 0.5 gives 90 degrees.
			camera.FieldOfView = (Math.Atan(1 / (2 * Vdist)) * 2 * 180) / Math.PI;
			camera.Position = new Point3D(0, 0, Vdist);
			return camera;
		}

		private void RefreshGeometry(FrameworkElement visual, MeshGeometry3D meshGeometry3D)
		{
			if (visual.IsNull())
				return;

			double vp_width = m_viewport.ActualWidth;
			Rect r = new Rect(0, 0, visual.ActualWidth, visual.ActualHeight);

			// Half extents of the face in units of viewport width. Example: a 200 by 100 visual in
			// a 400 wide viewport gives corners at ±0.25 and ±0.125.
			double xy = (r.Width / vp_width) / 2;
			double yz = (r.Height / vp_width) / 2;

			// Corners are rebuilt on each arrange because the visual and viewport sizes can change
			// whenever the control is resized.
			meshGeometry3D.Positions.Clear();
			meshGeometry3D.Positions.Add(new Point3D(-xy, yz, 0));
			meshGeometry3D.Positions.Add(new Point3D(-xy, -yz, 0));
			meshGeometry3D.Positions.Add(new Point3D(xy, -yz, 0));
			meshGeometry3D.Positions.Add(new Point3D(xy, yz, 0));
		}

		/// <summary>
		/// Gets the padding needed so the face, turned to its widest angle, still fits inside the
		/// viewport. FlipPadding is f; zero padding produces an infinite or NaN result, which is
		/// then treated as no padding.
		/// </summary>
		internal void CalculateCxCy(Size CxCy, out double pady)
		{
			// There is only one loadpoint that will be right to be able to cover angle 30 deg on
			// map on viewport2d and that is the reason there are two rooms for correcting the focus perspective (better fit)
			double f = FlipPadding;
			double r = CxCy.Height / Math.Sqrt(3);
			double l = r * (CxCy.Width + 2 * f) / (4 * f);

			pady = l * r;
			pady = pady / Math.Sqrt(Math.Pow(l + 0.5*r, 2) - r * r);
			pady = pady - 0.5 * CxCy.Height;

			// Degenerate sizes or a zero FlipPadding give infinite or NaN values; these fall back
			// to no padding.
			if (double.IsInfinity(pady) || pady < 0 || double.IsNaN(pady))
				pady = 0.0;
		}

		internal void CalculateVxVy(Size Vxy, double perWidth, 
			out double pady, out double dist, out double r)
		{
			double f = FlipPadding;
			double qSqrt = Math.Sqrt(3);
			// Camera distance for the given size and padding. When the width is smaller than twice
			// the padding the root is negative and yields NaN, which is replaced by 1.
			dist = Vxy.Height * Math.Sqrt((Vxy.Width + 6 * f) * (Vxy.Width - 2 * f)) / (8 * f);

			if (double.IsNaN(dist))
			{
				dist = 1;
			}

			pady = 0.5 * Vxy.Height - 2 * qSqrt * dist * f / Vxy.Width;

			if (double.IsInfinity(pady) || pady < 0 || double.IsNaN(pady))
				pady = 0.0;

			r = ((Vxy.Height - 2 * pady)) / qSqrt;

			if (double.IsInfinity(r) || r < 0)
				r = 0.25;

			// Distances are scaled by the given width, because the face mesh is sized in units of
			// viewport width, as set in RefreshGeometry.
			dist = dist / perWidth;
			r = r / perWidth;

			// Clamped to between 0.25 and 10000 so the camera stays in front of the cube and the
			// field of view keeps a finite positive angle.
			dist = Math.Min(dist, 10000);
			dist = Math.Max(0.25, dist);
		}

		/// <summary>
		/// Applies the flip duration to all storyboard children.
		/// </summary>
		/// <param name="newValue"></param>
		private void UpdateFlipDuration(TimeSpan newValue)
		{
			// Takes the same lock as Flip_Completed so the durations do not change while a
			// completed turn is being finished.
			lock (m_flipLock)
			{
				if (m_flipStoryboard.IsNotNull())
				foreach (var child in m_flipStoryboard.Children)
				{
					if (child.IsNotNull())
						child.Duration = new Duration(newValue);
				}
			}
		}

		#endregion

		#region Private Types

		/// <summary>
		/// Names the four content related properties of one place where content is shown, so that
		/// state can be read, copied and compared together.
		/// </summary>
		private class ContentGroup
		{
			public DependencyProperty Content { get; set; }
			public DependencyProperty ContentTemplate { get; set; }
			public DependencyProperty ContentTemplateSelector { get; set; }
			public DependencyProperty ContentStringFormat { get; set; }

			public virtual void UpdateData(ContentFlipper owner, ContentData data)
			{
				owner.SetValue(Content, data.Content);
				owner.SetValue(ContentTemplate, data.ContentTemplate);
				owner.SetValue(ContentTemplateSelector, data.ContentTemplateSelector);
				owner.SetValue(ContentStringFormat, data.ContentStringFormat);
			}

			public virtual ContentData GetData(ContentFlipper owner)
			{
				return new ContentData
				{
					Content = owner.GetValue(Content),
					ContentTemplate = (DataTemplate)owner.GetValue(ContentTemplate),
					ContentTemplateSelector = (DataTemplateSelector)owner.GetValue(ContentTemplateSelector),
					ContentStringFormat = (string)owner.GetValue(ContentStringFormat)
				};
			}
		}

		/// <summary>
		/// Read-only properties can only be written through their keys, so this variant writes
		/// through the keys and reads through the key's DependencyProperty.
		/// </summary>
		private class ContentGroupKey : ContentGroup
		{
			public new DependencyPropertyKey Content { get; set; }
			public new DependencyPropertyKey ContentTemplate { get; set; }
			public new DependencyPropertyKey ContentTemplateSelector { get; set; }
			public new DependencyPropertyKey ContentStringFormat { get; set; }

			public override void UpdateData(ContentFlipper owner, ContentData data)
			{
				owner.SetValue(Content, data.Content);
				owner.SetValue(ContentTemplate, data.ContentTemplate);
				owner.SetValue(ContentTemplateSelector, data.ContentTemplateSelector);
				owner.SetValue(ContentStringFormat, data.ContentStringFormat);
			}

			public override ContentData GetData(ContentFlipper owner)
			{
				return new ContentData
				{
					Content = owner.GetValue(Content.DependencyProperty),
					ContentTemplate = (DataTemplate)owner.GetValue(ContentTemplate.DependencyProperty),
					ContentTemplateSelector = (DataTemplateSelector)owner.GetValue(ContentTemplateSelector.DependencyProperty),
					ContentStringFormat = (string)owner.GetValue(ContentStringFormat.DependencyProperty)
				};
			}
		}

		private class ContentData : IEquatable<ContentData>
		{
			public object Content { get; set; }
			public DataTemplate ContentTemplate { get; set; }
			public DataTemplateSelector ContentTemplateSelector { get; set; }
			public string ContentStringFormat { get; set; }

			public bool IsBackFlip(ContentFlipper owner)
			{
				// A match on either the content object or its DataTemplate in BackFlips marks a
				// back flip.
				return owner.BackFlips.Contains(Content) || owner.BackFlips.Contains(ContentTemplate);
			}

			public override int GetHashCode()
			{
				// The hash is the instance hash and does not follow the value equality below, so
				// instances should not be used as dictionary or set keys.
				return base.GetHashCode();
			}

			public override bool Equals(object obj)
			{
				return Equals(obj as ContentData);
			}

			public bool Equals(ContentData other)
			{
				if (other.IsNull())
					return false;

				// Two states are equal only when all four parts match; a turn starts when any one
				// of them differs.
				return
					Object.Equals(Content, other.Content) &&
					Object.Equals(ContentTemplate, other.ContentTemplate) &&
					Object.Equals(ContentTemplateSelector, other.ContentTemplateSelector) &&
					Object.Equals(ContentStringFormat, other.ContentStringFormat);
			}
		}

		#endregion
	}
}
