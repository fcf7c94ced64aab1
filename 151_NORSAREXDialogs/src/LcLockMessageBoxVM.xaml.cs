/*
 * View model for the lock message box, holding two check states and deriving whether the lock is
 * enabled from them. The constructor builds the list with both entries false and listens for
 * changes to it. Each change recomputes IsLockEnabled, which is true only when every entry is
 * true. Cleanup removes that listener.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using NORSAREX.Base;

namespace NORSAREX.Dialogs
{
    public class LcLockMessageBoxVM : ViewModelBase
    {
        #region Constants

        /// <summary>
        /// Fixed number of check entries, and the bound both loops use to index checkStatus_.
        /// </summary>
        private const Int32 CheckListCount = 2;

        #endregion

        #region Fields
        private ObservableCollection<Boolean> checkStatus_;
        private Boolean isLockEnabled_;
        
        #endregion

        #region Properties

        public ObservableCollection<Boolean> CheckStatus
        {
            get { return checkStatus_; }
            set
            {
                if (checkStatus_ != value)
                {
                    checkStatus_ = value;
                    OnPropertyChanged("CheckStatus");
                }
            }
        }

        public Boolean IsLockEnabled
        {
            get { return isLockEnabled_; }
            set
            {
                if (isLockEnabled_ != value)
                {
                    isLockEnabled_ = value;
                    OnPropertyChanged("IsLockEnabled");
                }
            }
        }
        #endregion

        #region Constructor/Destructor

        public LcLockMessageBoxVM(Int32 deviceId)
            : base(deviceId)
        {
            InitializeCheckBoxItems();
        }
        
        #endregion

        #region Initialization

        private void InitializeCheckBoxItems()
        {
            // create the check status list
            checkStatus_ = new ObservableCollection<Boolean>();
            for (var i = 0; i < CheckListCount; i++)
            {
                checkStatus_.Add(false);
            }
            // Replacing the value at an index raises a Replace change, so each toggle of an entry
            // recomputes the lock state.
            CheckStatus.CollectionChanged += CheckStatus_CollectionChanged;
        }

        private void CheckStatus_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateLockStatus();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Sets true after each checked entry and false, then stops, at the first unchecked one;
        /// for [true, false] it sets true at i=0 and then false at i=1, and for [true, true] it
        /// ends true.
        /// </summary>
        private void UpdateLockStatus()
        {
            for (var i = 0; i < CheckListCount; i++)
            {
                if (!checkStatus_[i])
                {
                    IsLockEnabled = false;
                    break;
                }

                IsLockEnabled = true;
            }
        }
        
        #endregion

        /// <summary>
        /// Be called in order to clean up BindingOperations
        /// </summary>
        public override void Cleanup()
        {
            // Removes the handler from whichever collection CheckStatus returns at the moment of
            // the call.
            CheckStatus.CollectionChanged -= CheckStatus_CollectionChanged;
        }
    }
}
