using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LORLEVEX.Utilities.Properties;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Splits an IDataErrorInfo string into a header and a message at DataErrorInfoDelimiter and
    /// renders them as two styled TextBlocks in a StackPanel.
    /// </summary>
    [Obsolete]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class ValidationToolTipValueConverter : DependencyObject, IValueConverter
    {
        /// <summary>
        /// Gets or sets the delimiter between the header and message content.
        /// </summary>
        public char DataErrorInfoDelimiter
        {
            get
            {
                return (char)GetValue(DataErrorInfoDelimiterProperty);
            }
            set
            {
                SetValue(DataErrorInfoDelimiterProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="DataErrorInfoDelimiter"/> dependency property.
        /// </summary>       
        public static readonly DependencyProperty DataErrorInfoDelimiterProperty =
            DependencyProperty.Register("DataErrorInfoDelimiter", typeof(char), typeof(ValidationToolTipValueConverter),
                new PropertyMetadata(DefaultDataErrorInfoDelimiter, OnDataErrorInfoDelimiterChanged));

        private static void OnDataErrorInfoDelimiterChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var target = (ValidationToolTipValueConverter)d;
            target.OnDataErrorInfoDelimiterChanged((char)e.OldValue, (char)e.NewValue);
        }

        /// <summary>
        /// Provides derived classes an opportunity to handle changes 
        /// to the <see cref="DataErrorInfoDelimiter"/> property.
        /// </summary>
        protected virtual void OnDataErrorInfoDelimiterChanged(char oldValue, char newValue)
        {
        }

        /// <summary>
        /// Gets the default Data Error Info delimiter.
        /// </summary>
        public static char DefaultDataErrorInfoDelimiter
        {
            // With '\0' as the delimiter, a normal message never splits, so the whole text becomes
            // the message, under the default header if UseDefaultToolTipHeader is set.
            get { return '\0'; }
        }

        /// <summary>
        /// Gets or sets the <see cref="Style"/> to be used for the tool tip header.
        /// </summary>
        public Style ToolTipHeaderStyle
        {
            get
            {
                return (Style)GetValue(ToolTipHeaderStyleProperty);
            }
            set
            {
                SetValue(ToolTipHeaderStyleProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="ToolTipHeaderStyle"/> dependency property.
        /// </summary>        
        public static readonly DependencyProperty ToolTipHeaderStyleProperty =
            DependencyProperty.Register("ToolTipHeaderStyle", typeof(Style), typeof(ValidationToolTipValueConverter),
                new PropertyMetadata(new Style(), OnToolTipHeaderStyleChanged));

        private static void OnToolTipHeaderStyleChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var target = (ValidationToolTipValueConverter)d;
            target.OnToolTipHeaderStyleChanged((Style)e.OldValue, (Style)e.NewValue);
        }

        /// <summary>
        /// Provides derived classes an opportunity to handle changes 
        /// to the <see cref="ToolTipHeaderStyle"/> property.
        /// </summary>
        protected virtual void OnToolTipHeaderStyleChanged(Style oldValue, Style newValue)
        {
        }

        /// <summary>
        /// Gets or sets the <see cref="Style"/> to be used for the tool tip message body.
        /// </summary>
        public Style ToolTipMessageStyle
        {
            get
            {
                return (Style)GetValue(ToolTipMessageStyleProperty);
            }
            set
            {
                SetValue(ToolTipMessageStyleProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="ToolTipMessageStyle"/> dependency property.
        /// </summary>        
        public static readonly DependencyProperty ToolTipMessageStyleProperty =
            DependencyProperty.Register("ToolTipMessageStyle", typeof(Style), typeof(ValidationToolTipValueConverter),
                new PropertyMetadata(new Style(), OnToolTipMessageStyleChanged));

        private static void OnToolTipMessageStyleChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var target = (ValidationToolTipValueConverter)d;
            target.OnToolTipMessageStyleChanged((Style)e.OldValue, (Style)e.NewValue);
        }

        /// <summary>
        /// Provides derived classes an opportunity to handle changes 
        /// to the <see cref="ToolTipMessageStyle"/> property.
        /// </summary>
        protected virtual void OnToolTipMessageStyleChanged(Style oldValue, Style newValue)
        {
        }

        /// <summary>
        /// Gets or sets whether a default tool tip header will be used when no Data Error Info 
        /// delimiter is present in the IDataErrorInfo string returned by the source property.
        /// </summary>
        public bool UseDefaultToolTipHeader
        {
            get
            {
                return (bool)GetValue(UseDefaultToolTipHeaderProperty);
            }
            set
            {
                SetValue(UseDefaultToolTipHeaderProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="UseDefaultToolTipHeader"/> dependency property.
        /// </summary>        
        public static readonly DependencyProperty UseDefaultToolTipHeaderProperty =
            DependencyProperty.Register("UseDefaultToolTipHeader", typeof(bool), typeof(ValidationToolTipValueConverter),
                new PropertyMetadata(true, OnUseDefaultToolTipHeaderChanged));

        private static void OnUseDefaultToolTipHeaderChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var target = (ValidationToolTipValueConverter)d;
            target.OnUseDefaultToolTipHeaderChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// Provides derived classes an opportunity to handle changes 
        /// to the <see cref="UseDefaultToolTipHeader"/> property.
        /// </summary>
        protected virtual void OnUseDefaultToolTipHeaderChanged(bool oldValue, bool newValue)
        {
        }

        /// <summary>
        /// Gets or sets the default tool tip header that will be used 
        /// when no Data Error Info delimiter is present in the IDataErrorInfo string 
        /// and <see cref="UseDefaultToolTipHeader"/> is set to true.
        /// </summary>
        public string DefaultToolTipHeader
        {
            get
            {
                return (string)GetValue(DefaultToolTipHeaderProperty);
            }
            set
            {
                SetValue(DefaultToolTipHeaderProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="DefaultToolTipHeader"/> dependency property.
        /// </summary>        
        public static readonly DependencyProperty DefaultToolTipHeaderProperty =
            DependencyProperty.Register("DefaultToolTipHeader", typeof(string), typeof(ValidationToolTipValueConverter),
                new PropertyMetadata(Resources.ValidationToolTip_DefaultHeader, OnDefaultToolTipHeaderChanged));

        private static void OnDefaultToolTipHeaderChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var target = (ValidationToolTipValueConverter)d;
            target.OnDefaultToolTipHeaderChanged((string)e.OldValue, (string)e.NewValue);
        }

        /// <summary>
        /// Provides derived classes an opportunity to handle changes 
        /// to the <see cref="DefaultToolTipHeader"/> property.
        /// </summary>
        protected virtual void OnDefaultToolTipHeaderChanged(string oldValue, string newValue)
        {
        }

        /// <summary>
        /// Converts from the source to target type.
        /// </summary>
        /// <param name="value">The value to be converted.</param>
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string value gives null here and is returned unchanged by the check below. A
            // string starting with '\0' is also passed through untouched.
            var dataErrorInfo = value as string;
            if (dataErrorInfo.IsNullOrWhiteSpace() || dataErrorInfo.ToCharArray()[0] == '\0')
                return value;

            // A count of 2 keeps any later delimiters inside the message. "Name;Too;long" with ';'
            // gives header "Name" and message "Too;long".
            var splitted = dataErrorInfo.Split(
                new[] { DataErrorInfoDelimiter }, 2, StringSplitOptions.RemoveEmptyEntries);

            // With a count of 2, Split never returns more than two parts, so this exception cannot
            // be reached.
            if (splitted.Length > 2)
                throw new ArgumentException("Can't be delimited more than once", nameof(value));

            // With RemoveEmptyEntries, ";msg" gives one part, so "msg" is taken as the message and
            // the default header is used.
            var withHeader = splitted.Length == 2 || UseDefaultToolTipHeader;
            var contentPanel = new StackPanel();
            if (withHeader)
            {
                // Promote a single part to header plus message so that both branches below build
                // the same layout.
                if (splitted.Length == 1)
                {
                    var message = splitted[0];
                    splitted = new[] { DefaultToolTipHeader, message };
                }

                var toolTipHeader = new TextBlock
                {
                    Text = splitted[0],
                    Style = ToolTipHeaderStyle
                };

                var toolTipMessage = new TextBlock
                {
                    Text = splitted[1],
                    Style = ToolTipMessageStyle
                };

                contentPanel.Children.Add(toolTipHeader);
                contentPanel.Children.Add(toolTipMessage);
            }
            else
            {
                var toolTipMessage = new TextBlock
                {
                    Text = splitted[0],
                    Style = ToolTipMessageStyle
                };

                contentPanel.Children.Add(toolTipMessage);
            }

            return contentPanel;
        }

        /// <summary>
        /// Converts from the target to source type.
        /// </summary>
        /// <param name="value">The value to be converted.</param>
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
