/*
 * Holds values for a bound view to read: a title, top and bottom messages, a list of proposed
 * changes, show flags for the two messages, the list and four buttons (OK, Cancel, Yes, No), a
 * default result and an owner Window. Each setter stores its value and raises a change
 * notification through NotifyPropertyChanged. All setters except ProposeChanges skip the
 * notification when the value is unchanged. No logic links the properties to one another.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace ZalveLia.Workbench.Wpf.Controls
{
    /// <summary>
    /// Each property passes NotifyPropertyChanged, which comes from the ObservableObject base, a
    /// lambda selecting the property itself.
    /// </summary>
    public class ProposeChangesSetting : ObservableObject
    {
        private  string _topMessage;
        private string _bottomMessage;
        private  ObservableCollection<string> _proposeChanges;
        private  bool _isShowingTopMessage;
        private  bool _isShowingBottomMessage;
        private  bool _isShowingProposeChanges;
        private  bool _isShowingOkButton;
        private  bool _isShowingCancelButton;
        private  bool _isShowingYesButton;
        private  bool _isShowingNoButton;
        private string _title;
        private bool _defaultResult;
        /// <summary>
        /// Only stored and exposed here; this class does nothing with the window.
        /// </summary>
        private Window _owner;

        #region Properties

        public string TopMessage {
            get { return _topMessage; }
            set {
                // Strings compare by value, so assigning an equal string raises no notification;
                // null and empty count as different.
                if (_topMessage == value)
                {
                    return;
                }
                _topMessage = value;
                NotifyPropertyChanged(() => TopMessage);
            }
        }

        public string BottomMessage
        {
            get { return _bottomMessage; }
            set {
                if (_bottomMessage == value)
                {
                    return;
                }
                _bottomMessage = value;
                NotifyPropertyChanged(() => BottomMessage);
            }
        }

        public ObservableCollection<string> ProposeChanges
        {
            get { return _proposeChanges; }
            // Notifies on every assignment, even when the same collection is set again. Additions
            // and removals inside the collection are reported by ObservableCollection itself, not
            // by this setter.
            set
            {
                _proposeChanges = value;
                NotifyPropertyChanged(() => ProposeChanges);
            }
        }

        /// <summary>
        /// The show flags are independent of each other; nothing here stops Yes and OK, for
        /// example, from both being true.
        /// </summary>
        public bool IsShowingTopMessage {
            get { return _isShowingTopMessage; }
            set {
                if (_isShowingTopMessage == value)
                {
                    return;
                }
                _isShowingTopMessage = value;
                NotifyPropertyChanged(() => IsShowingTopMessage);
            }
        }

        public bool IsShowingBottomMessage
        {
            get { return _isShowingBottomMessage; }
            set
            {
                if (_isShowingBottomMessage == value)
                {
                    return;
                }
                _isShowingBottomMessage = value;
                NotifyPropertyChanged(() => IsShowingBottomMessage);
            }
        }

        public bool IsShowingProposeChanges
        {
            get { return _isShowingProposeChanges; }
            set
            {
                if (_isShowingProposeChanges == value)
                {
                    return;
                }
                _isShowingProposeChanges = value;
                NotifyPropertyChanged(() => IsShowingProposeChanges);
            }
        }

        public bool IsShowingOkButton {
            get { return _isShowingOkButton; }
            set {
                if (_isShowingOkButton == value)
                {
                    return;
                }
                _isShowingOkButton = value;
                NotifyPropertyChanged(() => IsShowingOkButton);
            }
        }

        public bool IsShowingCancelButton {
            get { return _isShowingCancelButton; }
            set {
                if (_isShowingCancelButton == value)
                {
                    return;
                }
                _isShowingCancelButton = value;
                NotifyPropertyChanged(() => IsShowingCancelButton);
            }
        }

        public bool IsShowingYesButton
        {
            get { return _isShowingYesButton; }
            set
            {
                if (_isShowingYesButton == value)
                {
                    return;
                }
                _isShowingYesButton = value;
                NotifyPropertyChanged(() => IsShowingYesButton);
            }
        }

        public bool IsShowingNoButton {
            get { return _isShowingNoButton; }
            set {
                if (_isShowingNoButton == value)
                {
                    return;
                }
                _isShowingNoButton = value;
                NotifyPropertyChanged(() => IsShowingNoButton);
            }
        }

        public string Title {
            get { return _title; }
            set {
                if (_title == value)
                {
                    return;
                }
                _title = value;
                NotifyPropertyChanged(() => Title);
            }
        }

        /// <summary>
        /// Defaults to false. The setter only stores the value, and nothing in this class reads it.
        /// </summary>
        public bool DefaultResult
        {
            get { return _defaultResult; }
            set
            {
                if (_defaultResult == value)
                {
                    return;
                }
                _defaultResult = value;
                NotifyPropertyChanged(() => DefaultResult);
            }
        }

        public Window Owner {
            get { return _owner; }
            set {
                // The static object.Equals copes with null on either side, and Window, as a
                // DependencyObject, compares by reference. Only a different window instance
                // therefore notifies.
                if (Equals(_owner, value))
                {
                    return;
                }
                _owner = value;
                NotifyPropertyChanged(() => Owner);
            }
        }
        #endregion
    }
}
