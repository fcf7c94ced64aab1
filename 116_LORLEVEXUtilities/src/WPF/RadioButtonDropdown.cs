/*
 * A control that shows its items either as radio buttons or as a combo box. When Items is replaced
 * or SwapCount changes, the item count is compared with SwapCount, or IsComboBoxOnly forces combo
 * mode. The result goes into the plain IsComboBox and IsRadioButton properties, which raise
 * PropertyChanged so the template can bind to them. SelectedItem holds the chosen item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF
{
    [TemplatePart(Name = "PART_RadioButtons", Type = typeof(ItemsControl))]
    public class RadioButtonDropdown : Control, INotifyPropertyChanged
    {

        #region Constructors and Static Initializers

        static RadioButtonDropdown()
        {
            //This causes to reference the default style in Generic.xaml file
            //You should an entry of ControlName in Generic.xaml.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadioButtonDropdown), new FrameworkPropertyMetadata(typeof(RadioButtonDropdown)));
        }
        #endregion

        #region Dependency Properties

        /// <summary>
        /// Gets/sets the number of radio buttons before we just flip it into
        /// combobox mode
        /// </summary>
        public int SwapCount
        {
            get
            {
                return (int)GetValue(SwapCountProperty);
            }
            set
            {
                SetValue(SwapCountProperty, value); 
            }
        }

        /// <summary>
        /// Defaults to 4, so up to four items show as radio buttons and a fifth switches the
        /// control to combo box mode.
        /// </summary>
        public static readonly DependencyProperty SwapCountProperty =
            DependencyProperty.Register("SwapCount", typeof(int), typeof(RadioButtonDropdown), new FrameworkPropertyMetadata(4, OnSwapCountChanged));

        private static void OnSwapCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadioButtonDropdown)d).OnSwapCountChanged((int)e.OldValue, (int)e.NewValue);
        }

        protected virtual void OnSwapCountChanged(int oldValue, int newValue)
        {
            if (oldValue != newValue)
            {
                // Passes the current list as both old and new value only to rerun the mode choice
                // against the new threshold.
                OnItemsChanged(Items, Items);
            }
        }


        /// <summary>
        /// The underlying list of items.
        /// </summary>
        public List<IRadioButtonDropdownSelection> Items
        {
            get
            {
                return (List<IRadioButtonDropdownSelection>)GetValue(ItemsProperty);
            }
            set
            {
                SetValue(ItemsProperty, value);
            }
        }

        /// <summary>
        /// Only assigning a new list reruns the mode choice; adding to or removing from the same
        /// List instance raises no property change.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register("Items", typeof(List<IRadioButtonDropdownSelection>), typeof(RadioButtonDropdown), new FrameworkPropertyMetadata(null, OnItemsChanged));

        private static void OnItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadioButtonDropdown)d).OnItemsChanged((List<IRadioButtonDropdownSelection>)e.OldValue, (List<IRadioButtonDropdownSelection>)e.NewValue);
        }

        protected virtual void OnItemsChanged(List<IRadioButtonDropdownSelection> oldValue, List<IRadioButtonDropdownSelection> newValue)
        {
			// More items than SwapCount, or IsComboBoxOnly, selects combo mode; a null list gives
			// radio mode unless IsComboBoxOnly is set. The flag being turned off is cleared before
			// the other is set, so listeners never see both true during the switch.
			if((newValue != null && newValue.Count > SwapCount) || IsComboBoxOnly)
			{
				IsRadioButton = false;
				IsComboBox = true;
			}
			else
			{
				IsComboBox = false;
				IsRadioButton = true;
			}
        }

        /// <summary>
        /// The currently selected item.
        /// </summary>
        public IRadioButtonDropdownSelection SelectedItem
        {
            get
            {
                return (IRadioButtonDropdownSelection)GetValue(SelectedItemProperty);
            }
            set
            {
                SetValue(SelectedItemProperty, value);
            }
        }

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(IRadioButtonDropdownSelection), typeof(RadioButtonDropdown), new FrameworkPropertyMetadata(null, OnSelectedItemChanged));

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadioButtonDropdown)d).OnSelectedItemChanged((IRadioButtonDropdownSelection)e.OldValue, (IRadioButtonDropdownSelection)e.NewValue);
        }

        protected virtual void OnSelectedItemChanged(IRadioButtonDropdownSelection oldValue, IRadioButtonDropdownSelection newValue)
        {

        }


        /// <summary>
        /// Gets/sets whether or not the control will force itself
        /// into combobox mode
        /// </summary>
        public bool IsComboBoxOnly
        {
            get
            {
                return (bool)GetValue(IsComboBoxOnlyProperty);
            }
            set
            {
                SetValue(IsComboBoxOnlyProperty, value);
            }
        }

        /// <summary>
        /// IsComboBoxOnly is read only in OnItemsChanged, so a change takes effect at the next
        /// change to Items or SwapCount.
        /// </summary>
        public static readonly DependencyProperty IsComboBoxOnlyProperty =
            DependencyProperty.Register("IsComboBoxOnly", typeof(bool), typeof(RadioButtonDropdown), new FrameworkPropertyMetadata(false, OnIsComboBoxOnlyChanged));

        private static void OnIsComboBoxOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadioButtonDropdown)d).OnIsComboBoxOnlyChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        protected virtual void OnIsComboBoxOnlyChanged(bool oldValue, bool newValue)
        {
        }

		#endregion

		#region Properties
		/// <summary>
		/// Plain fields rather than dependency properties; the setters raise PropertyChanged on
		/// every assignment, even when the value is unchanged.
		/// </summary>
		private bool m_isComboBox;

		public bool IsComboBox
		{
			get { return m_isComboBox; }
			set { m_isComboBox = value; RaisePropertyChanged("IsComboBox"); }
		}

		private bool m_isRadioButton;

		public bool IsRadioButton
		{
			get { return m_isRadioButton; }
			set { m_isRadioButton = value; RaisePropertyChanged("IsRadioButton"); }
		}

		#endregion
		#region INotifyPropertyChanged
		/// <summary>
		/// Event that is invoked on changes to properties "IsComboBox" and "IsRadioButton"
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Triggers the event <see cref="INotifyPropertyChanged.PropertyChanged"/>
		/// </summary>
		/// <param name="property">Name of the changed property</param>
		public void RaisePropertyChanged(string property = "")
		{
			OnPropertyChanged(this, new PropertyChangedEventArgs(property));
		}

		/// <summary>
		/// Triggers the event <see cref="PropertyChanged"/>
		/// </summary>
		/// <param name="sender">Sender object (used for event)</param>
		/// <param name="e">Changed property name</param>
		protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The handler list is copied first, so a handler removed between the null check and
			// the call cannot leave a null delegate to invoke.
			PropertyChangedEventHandler handlers = PropertyChanged;
			if (handlers != null)
			{
				handlers(sender, e);
			}
		}
		#endregion INotifyPropertyChanged
	}
}
