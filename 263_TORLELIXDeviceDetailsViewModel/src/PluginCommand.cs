/*
 * Holds the shared logic for commands that add or remove plug-in modules in slots of the active
 * module configuration. AddPlugin first removes any module already in the slot. Removal asks the
 * user to confirm when the slot's terminals are used in the safety logic editor or, for slot 0,
 * when an Ethernet module's Modbus terminals are in use. After an Ethernet module is added while
 * the serial port driver is Modbus, a warning is shown. The three managers are looked up from the
 * service provider on every access rather than cached.
 */
namespace TORLELIX.DeviceDetailsViewModel
{
    using TORLELIX.CommonDialog;
    using TORLELIX.ModelInterface;
    using TORLELIX.ModelInterface.Common;
    using TORLELIX.ModuleExtensionInterface;
    using TORLELIX.ServicesProvider;
    using TORLELIX.SLE.Interfaces;
    using TORLELIX.Vsx.Globalization;
    using System;
    using System.Windows;

    /// <summary>
    /// PluginCommand class
    /// </summary>
    public abstract class PluginCommand : SyncCommand
    {

        #region Properties

        protected IModuleExtensionManager ModuleMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IModuleExtensionManager)) as IModuleExtensionManager;
            }
        }

        protected IDeviceDataManager DataMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            }
        }

        protected ISLEDataManager SLEDataMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(ISLEDataManager)) as ISLEDataManager;
            }
        }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PluginCommand class.
        /// </summary>
        public PluginCommand(string name)
            : base(null, name)
        {
        }

        #endregion Constructors

        #region Protected Methods

        /// <summary>
        /// add plugin
        /// </summary>
        /// <param name="slotIndex">slot index</param>
        /// <param name="moduleId">module Id</param>
        protected bool AddPlugin(int slotIndex, ushort moduleId)
        {
            // Returns false without changes when the module manager or its active configuration is
            // missing.
            if (this.ModuleMgr != null && this.ModuleMgr.ActiveConfig != null)
            {
                bool firtRemovesuccessful = true;
                // An occupied slot is cleared first. If the user declines the removal prompt,
                // nothing is added and false is returned.
                if (this.ModuleMgr.ActiveConfig.GetModule(slotIndex) != null)
                {
                    firtRemovesuccessful = this.RemovePlugin(slotIndex);
                }

                if (firtRemovesuccessful)
                {
                    // The check is made before the module is added. The warning appears only after
                    // AddModule has run and does not undo it.
                    bool overModbusInput = this.CheckIfOverModbusInputs(moduleId);
                    this.ModuleMgr.ActiveConfig.AddModule(slotIndex, moduleId);
                    if (overModbusInput)
                    {
                        CommonMessageBox.Show(MessageViewRes.OverModbusInputWarningMsg, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }

                    // True means the module was added, whether or not the Modbus warning was
                    // shown.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Remove plugin
        /// </summary>
        /// <param name="slotIndex">The slot index.</param>
        protected bool RemovePlugin(int slotIndex)
        {
            if (this.ModuleMgr != null && this.ModuleMgr.ActiveConfig != null)
            {
                if (this.CheckCanBeRemoved(slotIndex))
                {
                    this.ModuleMgr.ActiveConfig.RemoveModule(slotIndex);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// CheckCanBeRemoved
        /// </summary>
        private bool CheckCanBeRemoved(int slotIndex)
        {
            string message = string.Empty;

            // Both checks run, and when both apply the Ethernet message replaces the plug-in one,
            // so the user sees a single prompt. With no message, removal goes ahead without
            // asking.
            if (this.CheckDigitalIOInputsOccupying(slotIndex))
            {
                message = ConfigViewsRex.DeletePluginWaringMsg;
            }

            if (this.CheckCommunicationInputsOccupying(slotIndex))
            {
                message = MessageViewRes.EthernetDeleteWaringMsg;
            }

            if (!string.IsNullOrWhiteSpace(message))
            {
                MessageBoxResult result = CommonMessageBox.Show(message, MessageBoxButton.YesNo, MessageBoxImage.Warning);
                // Any answer other than Yes cancels the removal.
                if (result != MessageBoxResult.Yes)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Check CheckDigitalIOInputsOccupying
        /// </summary>
        private bool CheckDigitalIOInputsOccupying(int slotIndex)
        {
            ISafetyEditorVM slEditorVM = this.SLEDataMgr.ActiveEditorViewModel;
            // The slot's terminals are identified by the IOSource mapped from the slot index.
            // Without an active editor, no terminals count as used.
            if (slEditorVM != null && slEditorVM.IsAnyTerminalUsed(this.ConvertSlotNumberToIOSource(slotIndex)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Check CheckCommunicationInputsOccupying
        /// </summary>
        private bool CheckCommunicationInputsOccupying(int slotIndex)
        {
            // Only slot 0 is considered; every other slot returns false.
            if (slotIndex != 0)
            {
                return false;
            }

            IModule module = this.ModuleMgr.ActiveConfig.GetModule(0);

            if (module != null && ModuleUtil.IsEthernetModule(module))
            {
                ISafetyEditorVM slEditorVM = this.SLEDataMgr.ActiveEditorViewModel;
                if (slEditorVM != null && slEditorVM.IsAnyTerminalUsed(IOSource.Modbus))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Check if over modbus
        /// </summary>
        private bool CheckIfOverModbusInputs(ushort moduleId)
        {
            // Only the Ethernet module ID can trigger the warning. For it, the serial port
            // object's driver code is compared with the Modbus driver value.
            if (moduleId != ModuleConstants.EthernetModuleID)
            {
                return false;
            }

            IConfigObject serialPortObj = this.DataMgr.ActiveDeviceConfiguration.GetCIPObj(CIPDefConsts.CIP_SerialPortObj);
            int DriverCode = CIPUtil.GetCIPObjectValue<int>(serialPortObj, SerialPortFullNames.ComDriverId);

            return ((int)SerialPortValueConstants.eDriver.Modbus == DriverCode);
        }

        /// <summary>
        /// convert Slot number to IO Source type
        /// </summary>
        private IOSource ConvertSlotNumberToIOSource(int slotIndex)
        {

            try
            {
                // The mapping adds one to the slot index, so slot 0 becomes the IOSource with
                // underlying value 1 and slot 1 becomes value 2.
                IOSource source = (IOSource)(slotIndex + 1);
                return source;
            }
            catch (Exception)
            {
                throw new Exception(string.Format("UnSupported Slot Number:{0}", slotIndex));
            }
        }
        #endregion Protected Methods
    }
}
