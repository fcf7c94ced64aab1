using System.ComponentModel;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.Properties;
using LORLEVEX.DrivePresentationModels.Models;

namespace LORLEVEX.WpfViews.PeripheralViewModels
{
    /// <summary>
    /// Tag
    /// </summary>
    public class UserTextViewModel : NotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// Only exposed through UserTextMaxLength. Nothing in this class enforces the limit.
        /// </summary>
        private static readonly int s_UserTextMaxLength = 16;
        private bool m_isFocused;

        /// <summary>
        /// Primary model
        /// </summary>
        public IPeripheralObject Model { get; private set; }

        /// <summary>
        /// Equivalent to the VM having the keyboard focus
        /// </summary>
        public bool IsFocused
        {
            get { return m_isFocused; }
            set
            {
                m_isFocused = value;
                RaisePropertyChanged("IsFocused");
            }
        }

        /// <summary>
        /// User text
        /// </summary>
        public string UserText
        {
            get { return Model.UserText.Data.Value; }
            set
            {
                // The write is started but not awaited, so the change notice can be raised before
                // the model value updates. The model's own UserText notice raises it again later.
                Model.UserText.WriteAsync(value);
                RaisePropertyChanged("UserText");
            }
        }

        /// <summary>
        /// gets value for whether or not the UserText control is enabled 
        /// </summary>
        public bool IsUserTextEnabled => Model.IsUserTextEnabled;

        /// <summary>
        /// Returns the maximim length that the user text field is allowed to have.
        /// </summary>
        public static int UserTextMaxLength
        {
            get { return s_UserTextMaxLength; }
        }

        /// <summary>
        /// UserTextViewModel ctor
        /// </summary>
        /// <param name="device"></param>
        public UserTextViewModel(IPeripheralObject device)
        {
            Model = device;
            // Relays the model's UserText changes so bindings refresh after asynchronous writes.
            // The handler is never detached.
            Model.PropertyChanged += Model_PropertyChanged;
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "UserText")
            {
                RaisePropertyChanged("UserText");
            }
        }

        /// <summary>
        /// Returns true if Model is valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Checks the stored value, not any pending input. Blocks on the validation task's
                // result.
                var validationResult = Model.UserText.Validate(Model.UserText.Data.Value);
                return validationResult.Result.IsSuccess();
            }
        }

        /// <summary>
        /// Sets focus to this VM
        /// </summary>
        public void SetFocus()
        {
            IsFocused = true;
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// Validation property - does nothing.
        /// </summary>
        public string Error
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Indexor validation property - only validates the UserText property
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns>A string containing the error message.  Returns empty string if there is no validation result.</returns>
        public string this[string propertyName]
        {
            get
            {
                // Validates UserText whatever property name is asked for. A null result means no
                // error.
                var result = Model.UserText.Validate(Model.UserText.Data.Value).Result;
                if (result == null)
                {
                    return string.Empty;
                }
                // A NUL character separates the header from the first cause, so a consumer can
                // split the header and the cause apart.
                return Resources.Validation_UserTextError + DataErrorInfoDelimiter + result.Causes.FirstOrDefault();
            }
        }

        private static char DataErrorInfoDelimiter
        {
            get { return (char)0x0; }
        }

        #endregion
    }
}
