/*
 * Wraps one peripheral on a port of a DSI node for the presentation layer, exposing its user text,
 * name, description and removal. The constructor stores the owning collection, the node and an
 * optional user-text value. When that value exists, a SingleUpdater watches it and raises a
 * UserText property change on each update. Removal, moves and online state go through the owner.
 * Whether the peripheral can be removed is worked out once, on first use, and that answer also
 * decides whether general input is enabled.
 */
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.DrivePresentationModels.ViewModels;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns.NameDescription;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.DpiExtensions;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;

namespace SELDALOR.DeviceManager.PresentationModels
{
    class DSIPeripheralObject : NotifyPropertyChanged, IPeripheralObject, IOnline, IPeripheralToAdd
    {
        DSIPeripherals m_owner;
        IPeripheralData m_peripheralData;
        Lazy<bool> m_canRemovePeripheral;

        SingleUpdater m_userTextUpdater;

        IDsiUserText m_userTextValue;
        IDsiNode m_node;

        public IWritableData<string> UserText { get { return m_userTextValue; } }

        public DSIPeripheralObject(DSIPeripherals owner, IDsiNode node, IDsiUserText userTextValue)
        {
            // PeripheralData is set before anything else because the lazy removal check and
            // IsPrimaryModule both read its PortNumber.
            PeripheralData = new PeripheralData();

            m_owner = owner;
            m_node = node;
            m_userTextValue = userTextValue;
            if (UserText.IsNotNull())
            {
                // Only created when a user-text value was supplied; each update calls
                // UserTextChanged so bound views re-read UserText.
                m_userTextUpdater = SingleUpdater.Create(UserText, Timeout.InfiniteTimeSpan, UserTextChanged, false);
                m_userTextUpdater.CallbackData = CallbackData.AllReturned;
            }
            // Deferred so the port number is read at first access rather than in the constructor,
            // then cached. A later PortNumber change is not re-checked. Removable means the node's
            // port management returns a non-null delete entry for that port. This assumes the port
            // number fits in a byte.
            m_canRemovePeripheral = new Lazy<bool>(() => ((IStdDrivePortManagement)m_node.PortManagement).TryGetDelete((byte)PeripheralData.PortNumber).IsNotNull());
        }
        public ModuleRecordInfo LoadInfo { get; set; }
        public IDeviceIdentity PortDeviceIdentity { get; set; }


        public void CommitPeripheralMove(IPeripheralMove move)
        {
            m_owner.CommitPeripheralMove(move);
        }

        public IPeripheralData PeripheralData
        {
            get
            {
                return m_peripheralData;
            }
            set
            {
                m_peripheralData = value;
            }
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
            // Reaches the module node through the user-text value's manager and its owner to get
            // DeviceName, so this needs m_userTextValue to be non-null, which the constructor does
            // not require.
            var viewModel = new PortStringViewModel(((IModuleNode)((IDsiModuleData)m_userTextValue.Manager).Owner).Data.GetValue<INameDescriptionClass>().DeviceName, 32);
            return viewModel;
        }
        public IStringViewModel CreateDescriptionViewModel()
        {
            return new PortStringViewModel(((IModuleNode)((IDsiModuleData)m_userTextValue.Manager).Owner).Data.GetValue<INameDescriptionClass>().DeviceDescription, 512);
        }

        /// <summary>
        /// Because the method is async void, callers cannot await the write or observe its
        /// exceptions.
        /// </summary>
        public async void CommitUserTextChange(string userText)
        {
            await UserText.WriteAsync(userText);
        }

        void UserTextChanged(Datum<string> obj, UpdateInfo updateInfo)
        {
            base.RaisePropertyChanged("UserText");
        }

        public Result ValidateUserText(string userText)
        {
            // Blocks the calling thread until the validation task completes.
            return UserText.Validate(userText).Result;
        }


        #region IPeripheralObject

        public bool IsUserTextEnabled { get; } = true;
        #endregion

        public bool IsGeneralInputEnabled
        {
            // Shares the cached removal check, so general input is enabled exactly when the
            // peripheral can be removed.
            get { return m_canRemovePeripheral.Value; }
        }

        #region IPeripheral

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
            // The casts to object force a reference comparison between the module on this port and
            // the node's primary module.
            get { return (object)m_node.Ports[Convert.ToByte(PeripheralData.PortNumber)] == (object)m_node.PrimaryModule; }
        }

        #endregion

        public bool IsOnline
        {
            get { return m_owner.IsOnline; }
        }

        WeakEvent<EventArgs> m_modelChangedEventArgs = new WeakEvent<EventArgs>();

        public event EventHandler<EventArgs> ModelChanged
        {
            add { m_modelChangedEventArgs.Add(value); }
            remove { m_modelChangedEventArgs.Remove(value); }
        }

        #region IPeripheralToAdd
        public string Category { get; set; }

        public string Name { get; set; }

        public string AddPeriphDesc { get; set; }

        public void CommitPeripheralReplace(IPeripheralToAdd selectedPeripheral)
        {
            // Replacing this kind of peripheral is rejected outright.
            throw new NotSupportedException();
        }
        #endregion

        #region IValidate

        /// <summary>
        /// Null or empty values pass. Otherwise each port of the node is scanned, the one with this
        /// peripheral's port number is skipped, and the check fails on the first other port whose
        /// DeviceName equals value exactly, which is case-sensitive. Example: this is port 1 and
        /// port 2 is named "Fan"; "Fan" fails, "fan" passes.
        /// </summary>
        public bool CheckDuplicateName(string value, out object error)
        {
            if (!StringExtensions.IsNullOrEmpty(value))
            {
                int portNumber = this.PeripheralData.PortNumber;
                foreach (var dsiModule in m_node.Ports)
                {
                    int portNum = ((IStdDriveModuleData)dsiModule.Value.DeviceInfo).PortNumber;
                    if (portNumber != portNum)
                    {
                        IModuleNode node = (IModuleNode)dsiModule.Value;
                        var nameVal = node.Data.GetValue<INameDescriptionClass>().DeviceName;
                        if (nameVal.Data.String.Equals(value))

                        {
                            error = new Result("two names with same value exist", Resources.Validation_PortNameIsInvalid, String.Format(CultureInfo.CurrentCulture, Resources.Validation_PortNameIsDuplicate, value));
                            return false;
                        }
                    }
                }
            }
            error = null;
            return true;
        }

        public bool NameEmptyRule(string name, out object result)
        {
            // Only emptiness is checked here: "" or null gives a Result and false, while " "
            // passes.
            if (String.IsNullOrEmpty(name))
            {
                result = new Result("Name is empty", Resources.Validation_PortNameIsInvalid, String.Format(CultureInfo.CurrentCulture, Resources.Validation_Message_Name_IsEmpty, name));
                return false;
            }

            result = null;
            return true;
        }
        #endregion
    }
}
