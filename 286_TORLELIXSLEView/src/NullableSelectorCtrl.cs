/*
 * Wraps an inner combo box in a user control whose own dependency properties (items, selected
 * value and item, display path, editability) are bound onto that combo box at construction, with
 * this control as the binding source. SelectedValue and SelectedItem on a combo box bind two-way
 * by default, so a pick in the list flows back to this control's properties and on to whatever
 * binds them. Arrow keys and the mouse wheel are swallowed so the selection changes only through
 * the open list. Opening that list marks the injected view model as the editor's selected item.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using TORLELIX.SLE.ViewModel;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for NullableSelectorCtrl.xaml
    /// </summary>
    public partial class NullableSelectorCtrl : UserControl
    {
        /// <summary>
        /// Set only by InjectDependencies and null until then; subclasses can read it.
        /// </summary>
        protected TerminalVMBase vm_;

        #region Public Members

        public NullableSelectorCtrl()
        {
            // Creates ioComboBox, which InitializeDataBinding needs, so these two calls must stay
            // in this order.
            InitializeComponent();
            InitializeDataBinding();

            //Set the property for calling the corresponding ValueConverter 
            NullableComboBox.SetIsNullable(this, true);
        }

        /// <summary>
        /// The bindings made in InitializeDataBinding name this control as Source, so the new
        /// DataContext does not redirect them. The view model is also kept in vm_ for the drop-down
        /// handler.
        /// </summary>
        public void InjectDependencies(TerminalVMBase vm)
        {
            vm_ = vm;
            DataContext = vm;
        }


        #endregion

        #region ItemsSourceProperty
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(NullableSelectorCtrl), new UIPropertyMetadata(null));
        #endregion

        #region SelectedValueProperty
        public object SelectedValue
        {
            get { return (object)GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }

        public static readonly DependencyProperty SelectedValueProperty =
                DependencyProperty.Register("SelectedValue", typeof(object), typeof(NullableSelectorCtrl), new UIPropertyMetadata(null));
        #endregion

        #region SelectedItemProperty
        public object SelectedItem
        {
            get { return (object)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public static readonly DependencyProperty SelectedItemProperty =
                DependencyProperty.Register("SelectedItem", typeof(object), typeof(NullableSelectorCtrl), new UIPropertyMetadata(null));
        #endregion

        #region IsTextCustomizable
        public bool IsTextCustomizable
        {
            get { return (bool)GetValue(IsTextCustomizableProperty); }
            set { SetValue(IsTextCustomizableProperty, value); }
        }

        public static readonly DependencyProperty IsTextCustomizableProperty =
            DependencyProperty.Register("IsTextCustomizable", typeof(bool), typeof(NullableSelectorCtrl), new UIPropertyMetadata(null));
        #endregion

        #region DisplayMemberPath
        public string DisplayMemberPath
        {
            get { return (string)GetValue(DisplayMemberPathProperty); }
            set { SetValue(DisplayMemberPathProperty, value); }
        }

        public static readonly DependencyProperty DisplayMemberPathProperty =
            DependencyProperty.Register("DisplayMemberPath", typeof(string), typeof(NullableSelectorCtrl), new UIPropertyMetadata(null));
        #endregion


        #region BackgroundTransparent
        public bool BackgroundTransparent
        {
            get { return (bool)GetValue(BackgroundTransparentProperty); }
            set { SetValue(BackgroundTransparentProperty, value); }
        }

        public static readonly DependencyProperty BackgroundTransparentProperty =
            DependencyProperty.Register("BackgroundTransparent", typeof(bool), typeof(NullableSelectorCtrl), new PropertyMetadata(false, OnBackgroundTransparentPropertyChanged));


        /// <summary>
        /// Only a change to true does anything, and a false value leaves the combo box brushes as
        /// they are. If the control is not loaded yet, the brushes are set on the next Loaded event
        /// instead of now.
        /// </summary>
        private static void OnBackgroundTransparentPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            NullableSelectorCtrl ctrl = sender as NullableSelectorCtrl;
            bool value = (bool)arg.NewValue;
            if(ctrl != null)
            {
                if(value)
                {
                    if(ctrl.IsLoaded)
                    {
                        SetBackgroundTransparent(ctrl);
                    }
                    else
                    {
                        // Declared as null first so the lambda can refer to itself and unsubscribe
                        // after the first Loaded, which keeps later Loaded events from running it
                        // again.
                        RoutedEventHandler loadedEventHandler = null;
                        loadedEventHandler = (param0, param1) =>
                        {
                            SetBackgroundTransparent(ctrl);
                            ctrl.Loaded -= loadedEventHandler;
                        };

                        ctrl.Loaded += loadedEventHandler;
                    }
                }
                
            }
        }

        /// <summary>
        /// Clears both the fill and the border of the inner combo box.
        /// </summary>
        private static void SetBackgroundTransparent(NullableSelectorCtrl ctrl)
        {
            ctrl.ioComboBox.Background = Brushes.Transparent;
            ctrl.ioComboBox.BorderBrush = Brushes.Transparent;
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Preview events tunnel before the combo box handles the key, so marking the arrows
        /// handled keeps a closed combo box from stepping through items. Every other key passes
        /// through.
        /// </summary>
        private void ioComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        { 
            // Stop dropdown selection change by key down
            if(e.Key == Key.Down || e.Key == Key.Up || e.Key == Key.Left || e.Key == Key.Right)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Consumed here before the combo box sees it, so scrolling over the box cannot change the
        /// selection.
        /// </summary>
        private void ioComboBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Stop dropdown selection change by mouse scroll
            e.Handled = true;
        }

        /// <summary>
        /// Without injected dependencies vm_ is null, and opening the list selects nothing in the
        /// editor.
        /// </summary>
        private void ioComboBox_DropDownOpened(object sender, EventArgs e)
        {
            if(vm_ != null)
            {
            	vm_.EditorVM.SelectedVM = vm_;
            }
        }



        /// <summary>
        /// Each binding uses this control as source and an ioComboBox property as target. Setting
        /// ItemsSource here, for example, refills the inner list, while the display path and
        /// editability follow their properties one way.
        /// </summary>
        private void InitializeDataBinding()
        {
            Binding itemsSourceBinding = new Binding("ItemsSource");
            itemsSourceBinding.Source = this;
            ioComboBox.SetBinding(ComboBox.ItemsSourceProperty, itemsSourceBinding);

            Binding selectedValueBinding = new Binding("SelectedValue");
            selectedValueBinding.Source = this;
            ioComboBox.SetBinding(ComboBox.SelectedValueProperty, selectedValueBinding);

            Binding selectedItemBinding = new Binding("SelectedItem");
            selectedItemBinding.Source = this;
            ioComboBox.SetBinding(ComboBox.SelectedItemProperty, selectedItemBinding);

            Binding displaymemberBinding = new Binding("DisplayMemberPath");
            displaymemberBinding.Source = this;
            ioComboBox.SetBinding(ComboBox.DisplayMemberPathProperty, displaymemberBinding);

            Binding editableBinding = new Binding("IsTextCustomizable");
            editableBinding.Source = this;
            ioComboBox.SetBinding(ComboBox.IsEditableProperty, editableBinding);
        }
        #endregion

    }
}
