/*
 * Wraps one peripheral of a DPI node for the presentation layer: its user text, its name and
 * description view models, and the actions to move, remove or replace it. User text reads, writes
 * and validation go to the IDpiUserTextValue given at construction, and a SingleUpdater on that
 * value raises PropertyChanged for UserText when it reports an update. Move, remove, replace and
 * online state are handed to the owning DpiPeripherals. Whether removal is possible is worked out
 * once, on first read, from the node's port management and the port number in PeripheralData.
 */
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns.NameDescription;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System.Runtime.CompilerServices;
using System;

namespace SELDALOR.DeviceManager.PresentationModels
{
    class DpiPeripheralObject : NotifyPropertyChanged, IPeripheralObject, IOnline, IPeripheralToAdd
    {
        #region Fields/Properties
        /// <summary>
        /// Character limit handed to the name view model in CreateNameViewModel.
        /// </summary>
        private const int c_maximumUserTextSize = 32;
        /// <summary>
        /// Character limit handed to the description view model in CreateDescriptionViewModel.
        /// </summary>
        private const int c_maximumDescriptionSize = 512;

        private DpiPeripherals m_owner;
        private IDpiNode m_node;
        private IPeripheralData m_peripheralData = null;
        /// <summary>
        /// Evaluated on the first read of CanRemovePeripheral and cached, so later changes to
        /// PeripheralData.PortNumber do not change the answer.
        /// </summary>
        private Lazy<bool> m_canRemovePeripheral;
        private SingleUpdater m_userTextUpdater;

        private IDpiUserTextValue m_userTextValue = null;
        public IWritableData<string> UserText
        {
            get
            {
                return m_userTextValue;
            }
        }

        public bool IsUserTextEnabled { get; } = true;

        /// <summary>
        /// Callback registered with m_userTextUpdater; raising the notification makes bindings
        /// re-read UserText.
        /// </summary>
        private void UserTextChanged(Datum<string> obj, UpdateInfo updateInfo)
        {
            this.RaisePropertyChanged(nameof(UserText));
        }
        #endregion

        public IDeviceIdentity PortDeviceIdentity { get; set; }

        #region Constructors
        public DpiPeripheralObject(DpiPeripherals owner, IDpiNode node, IDpiUserTextValue userTextValue)
        {
            // Starts with a new PeripheralData; any port number must be set on it before
            // CanRemovePeripheral is first read, because the lazy check reads PortNumber at that
            // moment.
            this.PeripheralData = new PeripheralData();

            m_owner = owner;
            m_node = node;

            m_userTextValue = userTextValue;

            // When userTextValue is null no updater is created, so no UserText change
            // notifications are raised.
            if (UserText.IsNotNull())
            {
                m_userTextUpdater = SingleUpdater.Create(UserText, System.Threading.Timeout.InfiniteTimeSpan, this.UserTextChanged);
                m_userTextUpdater.CallbackData = CallbackData.OnlyChanged;
            }

            // Removal is allowed when port management returns a delete entry for this port; the
            // int port number is narrowed to Byte, so in an unchecked context port 260 would query
            // entry 4.
            m_canRemovePeripheral = new Lazy<bool>(() => m_node.PortManagement.TryGetDelete((Byte)this.PeripheralData.PortNumber).IsNotNull());
        }
        #endregion

        #region IPeripheral Members
        public void CommitPeripheralMove(IPeripheralMove move)
        {
            m_owner.CommitPeripheralMove(move);
        }

        /// <summary>
        /// As an async void method it returns at the first await, and the caller cannot wait for
        /// the write or observe its outcome.
        /// </summary>
        public async void CommitUserTextChange(string userText)
        {
            await this.UserText.WriteAsync(userText);
        }

        public Result ValidateUserText(string userText)
        {
            // Blocks the calling thread on the validation task's Result until validation
            // completes.
            return this.UserText.Validate(userText).Result;
        }

        public IPeripheralData PeripheralData
        {
            get { return m_peripheralData; }
            set { m_peripheralData = value; }
        }

        public bool CanRemovePeripheral
        {
            get { return m_canRemovePeripheral.Value; }
        }

        public void RemovePeripheral()
        {
            m_owner.RemovePeripheral(this);
        }

        public IStringViewModel CreateNameViewModel()
        {
            // The name comes from the DeviceName of the name/description data on the user text
            // value's owner, not from m_node, and is capped at 32 characters.
            return new PortStringViewModel(m_userTextValue.Manager.Owner.Data.GetValue<INameDescriptionClass>().DeviceName, c_maximumUserTextSize);
        }

        public IStringViewModel CreateDescriptionViewModel()
        {
            return new PortStringViewModel(m_userTextValue.Manager.Owner.Data.GetValue<INameDescriptionClass>().DeviceDescription, c_maximumDescriptionSize);
        }



        public bool IsGeneralInputEnabled
        {
            // General input is editable only while the peripheral can be removed, so it shares the
            // same cached port management check.
            get { return this.CanRemovePeripheral; } 
        }

        public bool IsDescriptionEnabled
        {
            get { return true; }
        }

        public bool IsElectronicKeyingEnabled
        {
            get { return true; }
        }

        public bool IsNameEnabled
        {
            get { return true; }
        }

        public bool IsPrimaryModule
        {
            get { return false; }
        }

        #region IOnline Members

        public bool IsOnline
        {
            get { return m_owner.IsOnline; }
        }
        #endregion

        #endregion
        #region IPeripheralToAdd Members

        public string Category { get; set; }
        public string Name { get; set; }
        public string AddPeriphDesc { get; set; }

        /// <summary>
        /// Takes the AddPortData stored in the selected peripheral's PeripheralData.Tag and asks
        /// the owner to write its Arrangement to port management; a null selection or a Tag of
        /// another type does nothing.
        /// </summary>
        public void CommitPeripheralReplace(IPeripheralToAdd selectedPeripheral)
        {
           
            if(selectedPeripheral == null)
            {
                return;
            }

            // The casts require a DpiPeripheralObject whose data is a PeripheralData; any other
            // type throws InvalidCastException before the Tag check.
            PeripheralData peripheralToReplace = (PeripheralData)(((DpiPeripheralObject)selectedPeripheral).PeripheralData);

            AddPortData addPortData = peripheralToReplace.Tag as AddPortData;

            if (addPortData == null)
            {
                return;
            }

            m_owner.TryWritePortManagement(addPortData.Arrangement);
        }
        #endregion

        #region ModelChanged Members
        /// <summary>
        /// Backing store for ModelChanged; subscribers are added and removed through WeakEvent.
        /// </summary>
        private WeakEvent<EventArgs> m_modelChangedEventArgs = new WeakEvent<EventArgs>();

        public event EventHandler<EventArgs> ModelChanged
        {
            add { m_modelChangedEventArgs.Add(value); }
            remove { m_modelChangedEventArgs.Remove(value); }
        }
        #endregion
    }
}
