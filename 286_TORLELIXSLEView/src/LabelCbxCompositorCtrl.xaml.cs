/*
 * Combines a label and a selection list into one control whose seven dependency properties carry
 * the label text, editability, minimum list width, items, selected value, display path and enabled
 * state. Selection changes arriving at ComboBox_SelectionChanged are re-raised as this control's
 * own SelectionChanged event. ModeSelectionConfig and StatusInConfig handle that event by fetching
 * the binding on SelectedValueProperty and committing or rolling back the change themselves.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for LabelCbxCompositorCtrl.xaml
    /// </summary>
    public partial class LabelCbxCompositorCtrl
    {
        #region DependecnyProperties
        public static readonly DependencyProperty LabelContentProperty =
            DependencyProperty.Register(nameof(LabelContent), 
                          typeof(string),
                          typeof(LabelCbxCompositorCtrl),
                          new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty IsEditableProperty =
            DependencyProperty.Register(nameof(IsEditable),
                          typeof(bool),
                          typeof(LabelCbxCompositorCtrl),
                          new FrameworkPropertyMetadata(false));

        /// <summary>
        /// The default is written as 0.0 because Register checks it against typeof(double); an int
        /// literal 0 would be rejected when the type is initialised.
        /// </summary>
        public static readonly DependencyProperty ComboBoxMinWidthProperty =
            DependencyProperty.Register(nameof(ComboBoxMinWidth),
                          typeof(double),
                          typeof(LabelCbxCompositorCtrl),
                          new FrameworkPropertyMetadata(0.0));

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource),
                          typeof(IEnumerable),
                          typeof(LabelCbxCompositorCtrl),
                          new FrameworkPropertyMetadata((IEnumerable)null));

        /// <summary>
        /// Defaults to null, so nothing is selected until a value is set or bound.
        /// </summary>
        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register(nameof(SelectedValue),
                          typeof(object),
                          typeof(LabelCbxCompositorCtrl),
                          new FrameworkPropertyMetadata((object)null));

        public static readonly DependencyProperty DisplayMemberPathProperty =
            DependencyProperty.Register(nameof(DisplayMemberPath),
                          typeof(string),
                          typeof(LabelCbxCompositorCtrl),
                          new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty IsComboBoxEnabledProperty =
            DependencyProperty.Register(nameof(IsComboBoxEnabled),
                          typeof(bool),
                          typeof(LabelCbxCompositorCtrl),
                          new PropertyMetadata(true));
        #endregion DependecnyProperties

        /// <summary>
        /// Re-raised from ComboBox_SelectionChanged with this control as sender and the unchanged
        /// event args, so handlers still see the inner AddedItems and RemovedItems.
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged;

        #region constructor overload

        /// <summary>
        /// Parameterless overload so the control can be created from XAML; it runs the same setup
        /// with a null parent.
        /// </summary>
        public LabelCbxCompositorCtrl() : 
            this(null)
        { }

        public LabelCbxCompositorCtrl(FunctionBlockCtrl parentCtrl)
            : base(parentCtrl)
        {
            // Builds the content declared in the XAML part of this class, and must run in every
            // constructor path, which the chaining above ensures.
            InitializeComponent();
        }

        #endregion Constructor overload
        #region properties
        /// <summary>
        /// Each wrapper only forwards to GetValue/SetValue; bindings and styles set the dependency
        /// property directly, so logic placed in these accessors would be skipped.
        /// </summary>
        public string LabelContent
        {
            get { return (string)GetValue(LabelContentProperty); }
            set { SetValue(LabelContentProperty, value); }
        }
        public bool IsEditable
        {
            get { return (bool)GetValue(IsEditableProperty); }
            set { SetValue(IsEditableProperty, value); }
        }
        public double ComboBoxMinWidth
        {
            get { return (double)GetValue(ComboBoxMinWidthProperty); }
            set { SetValue(ComboBoxMinWidthProperty, value); }
        }
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
        public object SelectedValue
        {
            get { return GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }
        public string DisplayMemberPath
        {
            get { return (string)GetValue(DisplayMemberPathProperty); }
            set { SetValue(DisplayMemberPathProperty, value); }
        }
        public bool IsComboBoxEnabled
        {
            get { return (bool)GetValue(IsComboBoxEnabledProperty); }
            set { SetValue(IsComboBoxEnabledProperty, value); }
        }

        #endregion properties

        /// <summary>
        /// Forwards the event only when someone has subscribed; with no subscribers the change is
        /// simply dropped here.
        /// </summary>
        protected void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectionChanged!=null)
                this.SelectionChanged(this, e);
        }
    }
}
