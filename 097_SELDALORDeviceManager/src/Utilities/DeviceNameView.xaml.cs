/*
 * A WPF control for editing a device name. When its text box loses focus, the typed text is
 * checked, and if it is rejected it is replaced by the OriginalName dependency property, so the
 * box never keeps an unaccepted name. OriginalName and UsedList are dependency properties, so the
 * hosting XAML can set or bind them.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SELDALOR.DeviceManager.Utilities
{
    /// <summary>
    /// Interaction logic for DeviceNameView.xaml
    /// </summary>
    public partial class DeviceNameView : UserControl
    {
        #region Fields

        public static readonly DependencyProperty OriginalNameProperty =
            DependencyProperty.Register("OriginalName", typeof(string), typeof(DeviceNameView));

        public static readonly DependencyProperty UsedListProperty =
            DependencyProperty.Register("UsedList", typeof(List<string>), typeof(DeviceNameView));

        /// <summary>
        /// These characters are rejected anywhere in a name; for example, "Dev:1" fails on ':'.
        /// Empty names are refused separately in IsTextValid.
        /// </summary>
        private char[] invalidChars = new char[] { '<', '>', ':', '/', '\\', '|', '?', '*' };
        
        #endregion Fields

        public DeviceNameView()
        {
            this.InitializeComponent();
        }

        #region Properties

        public string OriginalName
        {
            get { return (string)GetValue(OriginalNameProperty); }
            set { SetValue(OriginalNameProperty, value); }
        }

        public List<string> UsedList
        {
            get { return (List<string>)GetValue(UsedListProperty); }
            set { SetValue(UsedListProperty, value); }
        }

        #endregion // Properties

        #region Methods

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Rejected text is not reported and the box just reverts: typing "A/B" while
            // OriginalName is "Drive1" puts "Drive1" back.
            if (!this.IsTextValid(this.textBox1.Text) ||
                this.IsNameUsed(this.textBox1.Text))
            {
                this.textBox1.Text = this.OriginalName;
            }
        }

        private bool IsTextValid(string name)
        {
            // Empty text is rejected first, so a cleared box also reverts to the original name;
            // whitespace-only text such as " " has length 1, contains none of the invalid
            // characters and is accepted.
            if (name.Length == 0)
            {
                return false;
            }

            // Test for invalid characters.
            for (int index = 0; index < this.invalidChars.Length; index++)
            {
                if (name.Contains(this.invalidChars[index].ToString()))
                {
                    return false;
                }
            }

            return true;
        }

        private bool IsNameUsed(string name)
        {
            return false;
        }

        #endregion Methods
    }
}
