namespace TORLELIX.DeviceDetailsViewModel
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Collections.Specialized;

    using TORLELIX.ModelInterface;
    using TORLELIX.ModelInterface.Common;
    using TORLELIX.ModelInterface.Comms;
    using TORLELIX.Vsx.Globalization;

    /// <summary>
    /// Class to provide data and functionality for Verification View.
    /// </summary>
    public class VerificationViewModel : ViewModelBase
    {
        /// <summary>
        /// Command name of Generate command
        /// </summary>
        private static readonly string GenerateCmdName = ControllerStatusRes.GenerateVerifyIdCommandCaption;

        /// <summary>
        /// Total number of check item
        /// </summary>
        private static readonly int CheckListCount = 7; 

        /// <summary>
        /// verify id string
        /// </summary>
        private string verifyId_;

        /// <summary>
        /// GenerateCmd field
        /// </summary>
        private AsyncCommand generateCmd_;

        /// <summary>
        /// HasFault true if device has fault
        /// </summary>
        private bool hasFault_;

        /// <summary>
        /// IsGenerateEnabled flag
        /// </summary>
        private bool isGenerateEnabled_;

        /// <summary>
        /// CheckStatus field
        /// </summary>
        private ObservableCollection<bool> checkStatus_;

        /// <summary>
        /// field to backup is verifyview enabled
        /// </summary>
        private bool isVerifyViewEnabled_ = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="VerificationViewModel"/> class.
        /// VerificationViewModel Constructor
        /// </summary>
        /// <param name="configuration">IDeviceConfiguration configuration associated with this property page.</param>
        /// <param name="metaData">IDeviceMetaData metaData associated with this property page.</param>
        public VerificationViewModel(IDeviceConfiguration configuration, IDeviceMetaData metaData) 
            : base(configuration, metaData)
        {
            // The command is created before the checklist so the completion handler is already
            // attached when the checklist can first enable generation.
            this.InitializeCommand();
            this.InitializeCheckBoxItems();
        }

        /// <summary>
        /// Initialize Command
        /// </summary>
        private void InitializeCommand()
        {
            GenerateVerifyIdCommand command = new GenerateVerifyIdCommand(GenerateCmdName);
            this.GenerateCmd = command;
            // Removing before adding keeps the handler attached exactly once even if this method
            // runs again.
            command.RunWorkerCompleted -= this.GenerateCmd_RunWorkerCompleted;
            command.RunWorkerCompleted += this.GenerateCmd_RunWorkerCompleted;
        }

        /// <summary>
        /// Initialize CheckBox Items.
        /// </summary>
        private void InitializeCheckBoxItems()
        {
            this.checkStatus_ = new ObservableCollection<bool>();
            
            //// Initialize the checkbox status.
            for (int i = 0; i < CheckListCount; i++)
            {
                // Every item starts unchecked, so Generate stays disabled until the user confirms
                // all items.
                const bool status = false;
                this.checkStatus_.Add(status);
            }

            // CollectionChanged fires when an item is replaced by index, so toggling a checkbox
            // re-evaluates the Generate state.
            this.CheckStatus.CollectionChanged += this.CheckStatus_CollectionChanged;
        }

        /// <summary>
        /// Gets or sets verification identifier.
        /// </summary>
        public string VerifyId 
        { 
            get
            {
                return this.verifyId_;
            }

            set
            {
                if (this.verifyId_ != value)
                {
                    this.verifyId_ = value;

                    this.NotifyPropertyChanged("VerifyId");
                }
            }
        }

        /// <summary>
        /// Gets or sets CheckStatus
        /// </summary>
        public ObservableCollection<bool> CheckStatus
        {
            get
            {
                return this.checkStatus_;
            }

            // Assigning a new collection does not move the CollectionChanged subscription, which
            // stays on the collection built at construction.
            set
            {
                if (this.checkStatus_ != value)
                {
                    this.checkStatus_ = value;
                    
                    this.OnPropertyChanged("CheckStatus");
                }
            }
        }

        /// <summary>
        /// Gets or sets IsGenerateEnabled flag
        /// </summary>
        public bool IsGenerateEnabled
        {
            get
            {
                return this.isGenerateEnabled_;
            }

            set
            {
                if (this.isGenerateEnabled_ != value)
                {
                    this.isGenerateEnabled_ = value;

                    this.OnPropertyChanged("IsGenerateEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets IsVerifyViewEnabled flag
        /// </summary>
        public bool IsVerifyViewEnabled
        {
            get
            {
                return this.isVerifyViewEnabled_;
            }

            set
            {
                if (this.isVerifyViewEnabled_ != value)
                {
                    this.isVerifyViewEnabled_ = value;

                    this.OnPropertyChanged("IsVerifyViewEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets generateCmd property
        /// </summary>
        public AsyncCommand GenerateCmd
        {
            get { return this.generateCmd_; } 
            set { this.generateCmd_ = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the device has a fault
        /// </summary>
        public bool HasFault
        {
            get
            {
                return this.hasFault_;
            }

            set
            {
                // Not guarded by an equality check, so every device state update re-evaluates the
                // Generate state.
                this.hasFault_ = value;   
                this.UpdateCanGenerateStatus();
            }
        }

        /// <summary>
        /// Event handler for async command
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">arguments</param>
        private void GenerateCmd_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            AsyncCommand.Result res = e.Result as AsyncCommand.Result;

            // Runs only on a successful result; on failure the verify view stays enabled and the
            // previous identifier is kept.
            if ((null != res) && res.IsSuccess)
            {
                // Disabling the view after a successful generation is what makes the code
                // generated only once.
                this.IsVerifyViewEnabled = false;
                // Left-pads short results with zeros to four characters, so "42" becomes "0042";
                // longer results are kept unchanged.
                this.VerifyId = res.Message.PadLeft(4, '0');
            }
        }

        /// <summary>
        /// Device state changed handler.
        /// </summary>
        /// <param name="newState">new state of the device</param>
        protected override void OnDeviceStateChanged(OnlineDeviceState newState)
        {
            base.OnDeviceStateChanged(newState);

            // A null state leaves the previous fault flag unchanged.
            if (null != newState)
            {
                //// Check if the device has fault from "device state changed" event.
                if (newState.CurrentErrorType == SystemStatusValueConsts.ErrorTypes.NoError)
                {
                    this.HasFault = false;
                }
                else
                {
                    this.HasFault = true;
                }
            }
        }

        /// <summary>
        /// CheckStatus's CollectionChanged event handler.
        /// </summary>
        /// <param name="sender">event sender object</param>
        /// <param name="e">event arguments</param>
        private void CheckStatus_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.UpdateCanGenerateStatus();
        }

        /// <summary>
        /// Update Generate button's can execute status.
        /// </summary>
        private void UpdateCanGenerateStatus()
        {
            //// Enable or disable the 'Generate' button according to 2 conditions:
            /// 1. According to device in "Fault" state
            /// 2. According to the UI checkboxes
 
            //// both 2 conditions are satisfied, enable 'Generate' button.
            if (!this.hasFault_)
            {
                //// if one checkboxes has not been checked, disable 'Generate' button.
                for (int i = 0; i < CheckListCount; i++)
                {
                    // Reads the backing collection directly; it must hold at least CheckListCount
                    // entries or indexing throws.
                    if (!this.checkStatus_[i])
                    {
                        this.IsGenerateEnabled = false;
                        return;
                    }

                    // Set inside the loop, but any unchecked item returns with false, so the final
                    // value is true only when all seven items are checked.
                    this.IsGenerateEnabled = true;
                }
            }
            else  //// if condition 1 is broken, disable 'Generate' button.
            {
                this.IsGenerateEnabled = false;
            }       
        }
    }
}
