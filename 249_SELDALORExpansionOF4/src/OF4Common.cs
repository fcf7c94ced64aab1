/*
 * Reads and writes one channel's settings inside a shared configuration byte array, and builds the
 * configuration pages for the module's four channels. OF4Model loads the array from the manager's
 * data accessor, or clones the manager's defaults when nothing is stored. It then exposes bit
 * flags and 16-bit values at offsets derived from ChannelID, and each setter edits the array and
 * pushes the whole array back through the accessor. OF4PageMgr maps each channel page GUID to a
 * channel number 0 to 3 and creates a hosted view per channel page. It validates a whole
 * configuration by running one OF4Validator per channel page and prefixing each error with its
 * channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SELDALOR.IOFramework;
using System.Reflection;
using System.IO;
using System.Resources;
using System.Windows.Media;
using System.Xml.Linq;

using SELDALOR.DataAccessor;
using log4net;
using SELDALOR.Logger;

namespace SELDALOR.Expansion.OF4
{
    /// <summary>
    /// Class to represent channel model.
    /// </summary>
    public class OF4Model
    {
        /// <summary>
        /// Whole module configuration array shared by all channels; this model only touches the
        /// ten-byte block starting at ConfigWordOffset, and the same array is handed to the
        /// validator at construction.
        /// </summary>
        private byte[] _configData;
        /// <summary>
        /// May be null; then loading falls back to defaults and SetConfigData writes nothing, so
        /// edits stay only in _configData.
        /// </summary>
        private IConfigDataAccessor _configDataAccessor;
        private IModuleConfigPageMgr _mgr;
        private OF4Validator _validator;
        /// <summary>
        /// Selects the channel's ten-byte block; expected 0 to 3 as mapped by the page manager, and
        /// each step moves every offset by ten bytes.
        /// </summary>
        public Byte ChannelID;

        /// <summary>
        /// technically we could initialize ConfigWord in constructor but some controls pass in the NullConfigData instead of actual config data.
        /// 99% of the time this should not be needed, however, if the module has never been configured, we should still supply default values
        /// for example the Global Configuration File could have been reset
        /// </summary>
        /// <param name="mgr"></param>
        public OF4Model(IModuleConfigPageMgr mgr, Byte channelID, string pageID)
        {
            // ChannelID must be set first because InitializeConfigData and every offset property
            // derive positions from it.
            ChannelID = channelID;
            _mgr = mgr;
            // mgr is dereferenced here, so it must be non-null.
            _configDataAccessor = mgr.DataAccessor;
            // Loading must finish before the validator is built, since the validator receives the
            // array itself.
            InitializeConfigData(_configDataAccessor);
            _validator = new OF4Validator(_configData, channelID, pageID);
        }

        private void InitializeConfigData(IConfigDataAccessor dataAccessor)
        {
            byte[] acquiredConfigData = null;

            // With no accessor the stored value is skipped and the defaults below are used.
            if (dataAccessor != null)
                acquiredConfigData = (byte[])dataAccessor.GetConfigItemValue("7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED");

            if (acquiredConfigData != null)
            {
                // On the constructor path _configData is still null, so the stored array is cloned
                // in full; the else branch refreshes only this channel's config word and clamp
                // bytes in an already loaded array.
                if (_configData == null)
                {
                    _configData = (byte[])acquiredConfigData.Clone();
                }
                else
                {
                    // Only the config word and the two clamps are refreshed; bytes +2 to +5 of the
                    // block keep the values already held.
                    _configData[ConfigWordOffset] = acquiredConfigData[ConfigWordOffset];
                    _configData[ConfigWordOffset + 1] = acquiredConfigData[ConfigWordOffset + 1];

                    _configData[LowClampOffset] = acquiredConfigData[LowClampOffset];
                    _configData[LowClampOffset + 1] = acquiredConfigData[LowClampOffset + 1];

                    _configData[HighClampOffset] = acquiredConfigData[HighClampOffset];
                    _configData[HighClampOffset + 1] = acquiredConfigData[HighClampOffset + 1];
                }
                return;
            }

            // Reached only when nothing was stored; the defaults are cloned so later edits leave
            // the manager's DefaultConfigData unchanged, and that array must be non-null here.
            _configData = (byte[])_mgr.DefaultConfigData.Clone();
        }

        private void SetConfigData()
        {
            // Writes the entire array, not just this channel's block, so one channel's edit stores
            // this model's copy of every channel's bytes.
            _configDataAccessor?.SetConfigItemValue("7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED", _configData);
        }

        protected virtual int ChannelCount { get { return 4; } }

        protected Int32 ConfigWordOffset
        {
            get
            {
                // Each channel owns a ten-byte block: channel 2 starts at 20, so its config word
                // is bytes 20 and 21, its low clamp 26 and 27 and its high clamp 28 and 29.
                return (int)ChannelID * 10;
            }
        }

        protected UInt16 ConfigWord
        {
            get 
            {                
                // BitConverter follows the platform byte order, so on little-endian machines the
                // byte at ConfigWordOffset is the low byte and the flag byte at +1 is the high
                // byte.
                return BitConverter.ToUInt16(_configData, ConfigWordOffset);
            }

            set 
            {
                // GetBytes on a UInt16 gives two bytes in platform byte order, matching the
                // getter's read.
                byte[] configWordBytes = BitConverter.GetBytes((UInt16)value);

                if (configWordBytes != null)
                {
                    _configData[ConfigWordOffset] = configWordBytes[0];
                    _configData[ConfigWordOffset + 1] = configWordBytes[1];

                    // Setting the word replaces both flag bytes at once, overwriting every flag
                    // property below.
                    SetConfigData();
                }
            }
        }

        #region Channel Specific Fields
        /// <summary>
        /// Bit 7 of the second config-word byte; it shares that byte with OutputUnitValue,
        /// EnableLowClampValue and MinMaxOutputValue, so each setter reads, modifies and writes
        /// back the byte.
        /// </summary>
        private const byte _channelEnableMask = 0x80;

        protected Int32 ChannelEnableOffset
        {
            get
            {
                return ConfigWordOffset + 1;
            }
        }

        public bool ChannelEnable
        {
            get
            {
                return (_configData[ChannelEnableOffset] & _channelEnableMask) != 0;
            }

            set
            {
                byte byteToWrite = _configData[ChannelEnableOffset];
                // Only the mask bit changes: 0x05 with true becomes 0x85, and 0x85 with false
                // becomes 0x05.
                byteToWrite = value ? (byte)(byteToWrite | _channelEnableMask) : (byte)(byteToWrite & ~_channelEnableMask);
                _configData[ChannelEnableOffset] = byteToWrite;
                SetConfigData();
            }

        }
        #endregion //Channel Specific Fields


        #region Channel Config Word Offset 1 Fields
        /// <summary>
        /// Bits 4 to 6 of the second config-word byte hold a 3-bit unit code (0 to 7); bits 0 to 2
        /// hold the min/max output code.
        /// </summary>
        private const byte _outputUnitMask = 0x70;
        private const byte _minMaxOutputValueMask = 0x07;

        protected Int32 OutputUnitOffset
        {
            get
            {
                return ConfigWordOffset + 1;
            }
        }

        public byte OutputUnitValue
        {
            get
            {
                // Shifts the field down: a byte of 0xD8 gives (0xD8 & 0x70) >> 4 = 5.
                return (byte)((_configData[OutputUnitOffset] & _outputUnitMask) >> 4);
            }

            set
            {
                byte byteToWrite = _configData[OutputUnitOffset];
                // Clears bits 4 to 6, then inserts the new code; values above 7 lose their high
                // bits, so 9 becomes 0x90 & 0x70 = 0x10 and reads back as 1.
                byteToWrite = (byte)((byteToWrite & ~((byte)_outputUnitMask)) | ((value << 4) & _outputUnitMask));

                _configData[OutputUnitOffset] = byteToWrite;

                SetConfigData();
            }

        }

        protected Int32 MinMaxOutputValueOffset
        {
            get
            {                
                return ConfigWordOffset + 1;
            }
        }

        public byte MinMaxOutputValue
        {
            get
            {                
                // Low three bits only, so the result is in the range 0 to 7.
                return (byte)(_configData[MinMaxOutputValueOffset] & _minMaxOutputValueMask);
            }

            set
            {
                byte byteToWrite = _configData[MinMaxOutputValueOffset];
                // The value is masked to 0 to 7, so 0x0B is stored as 3, and the other five bits
                // of the byte are kept.
                byteToWrite = (byte)((byteToWrite & ~((byte)_minMaxOutputValueMask)) | (value & _minMaxOutputValueMask));

                _configData[MinMaxOutputValueOffset] = byteToWrite;

                SetConfigData();
            }

        }
        #endregion //Channel Config Word Offset 1 Fields

        #region HighClamp Fields
        /// <summary>
        /// Bit 7 of the first config-word byte, which also carries the SIU (0x40), SIO (0x20) and
        /// LA (0x10) flags.
        /// </summary>
        private const byte _enableHighClampMask = 0x80;

        protected Int32 EnableHighClampOffset
        {
            get
            {
                return ConfigWordOffset;
            }
        }

        public bool EnableHighClampValue
        {
            get
            {
                return (_configData[EnableHighClampOffset] & _enableHighClampMask) != 0;
            }

            set
            {
                byte byteToWrite = _configData[EnableHighClampOffset];
                byteToWrite = value ? (byte)(byteToWrite | _enableHighClampMask) : (byte)(byteToWrite & ~_enableHighClampMask);
                _configData[EnableHighClampOffset] = byteToWrite;
                SetConfigData();
            }
        }

        protected Int32 HighClampOffset
        {
            get
            {
                return ConfigWordOffset + 8;
            }
        }

        public Int16 HighClampValue
        {
            get
            {
                // Signed 16-bit read of block bytes +8 and +9 in platform byte order.
                return BitConverter.ToInt16(_configData, HighClampOffset);
            }

            set
            {
                // Both bytes are copied so the stored value is replaced whole, and then the array
                // is pushed back.
                byte[] highClampValueBytes = BitConverter.GetBytes((Int16)value);

                if (highClampValueBytes != null)
                {
                    _configData[HighClampOffset] = highClampValueBytes[0];
                    _configData[HighClampOffset + 1] = highClampValueBytes[1];

                    SetConfigData();
                }
            }
        }
        #endregion //HighClamp Fields

        #region LowClamp Fields
        /// <summary>
        /// Bit 3 of the second config-word byte, between the unit field (bits 4 to 6) and the
        /// min/max field (bits 0 to 2).
        /// </summary>
        private const byte _enableLowClampMask = 0x08;
        
        protected Int32 EnableLowClampOffset
        {
            get
            {
                return ConfigWordOffset + 1;
            }
        }

        public bool EnableLowClampValue
        {
            get
            {
                return (_configData[EnableLowClampOffset] & _enableLowClampMask) != 0;
            }

            set
            {
                byte byteToWrite = _configData[EnableLowClampOffset];
                byteToWrite = value ? (byte)(byteToWrite | _enableLowClampMask) : (byte)(byteToWrite & ~_enableLowClampMask);
                _configData[EnableLowClampOffset] = byteToWrite;
                SetConfigData();
            }
        }

        protected Int32 LowClampOffset
        {
            get
            {
                // The low clamp sits just before the high clamp, at block bytes +6 and +7.
                return ConfigWordOffset + 6;
            }
        }

        public Int16 LowClampValue
        {
            get
            {
                // Signed read, so stored bytes 0xFF 0xFF read as -1.
                return BitConverter.ToInt16(_configData, LowClampOffset);
            }

            set
            {
                byte[] lowClampValueBytes = BitConverter.GetBytes((Int16)value);
                if (lowClampValueBytes != null)
                {
                    _configData[LowClampOffset] = lowClampValueBytes[0];
                    _configData[LowClampOffset + 1] = lowClampValueBytes[1];

                    SetConfigData();
                }
            }
        }
        #endregion //LowClamp Fields

        #region SIO Fields
        /// <summary>
        /// Bit 5 of the first config-word byte.
        /// </summary>
        private const byte _sioValueMask = 0x20;

        protected Int32 SIOOffset
        {
            get
            {
                return ConfigWordOffset;
            }
        }

        public bool SIOValue
        {
            get
            {
                return (_configData[SIOOffset] & _sioValueMask) != 0;
            }

            set
            {
                byte byteToWrite = _configData[SIOOffset];
                byteToWrite = value ? (byte)(byteToWrite | _sioValueMask) : (byte)(byteToWrite & ~_sioValueMask);
                _configData[SIOOffset] = byteToWrite;
                SetConfigData();
            }
        }
        #endregion//SIO Fields

        #region SIU Fields
        /// <summary>
        /// Bit 6 of the first config-word byte.
        /// </summary>
        private const byte _siuValueMask = 0x40;

        protected Int32 SIUOffset
        {
            get { return ConfigWordOffset; }
        }

        public bool SIUValue
        {
            get
            {
                return (_configData[SIUOffset] & _siuValueMask) != 0;
            }

            set
            {
                byte byteToWrite = _configData[SIUOffset];
                byteToWrite = value ? (byte)(byteToWrite | _siuValueMask) : (byte)(byteToWrite & ~_siuValueMask);
                _configData[SIUOffset] = byteToWrite;
                SetConfigData();
            }
        }
        #endregion//SIU Fields

        #region LA Fields
        /// <summary>
        /// Bit 4 of the first config-word byte; bits 0 to 3 of that byte are not exposed by this
        /// class.
        /// </summary>
        private const byte _laMask = 0x10;

        protected Int32 LAOffset
        {
            get
            {
                return ConfigWordOffset;
            }
        }

        public bool LAValue
        {
            get
            {
                return (_configData[LAOffset] & _laMask) != 0;
            }

            set
            {
                byte byteToWrite = _configData[LAOffset];
                byteToWrite = value ? (byte)(byteToWrite | _laMask) : (byte)(byteToWrite & ~_laMask);
                _configData[LAOffset] = byteToWrite;
                SetConfigData();
            }
        }
        #endregion//LA Fields

        /// <summary>
        /// Provides corresponding validator. 
        /// </summary>
        /// <returns></returns>
        public OF4Validator GetValidator()
        {
            // Returns the validator built in the constructor; it is not rebuilt when values
            // change.
            if(_validator != null)
            {
                return _validator;
            }
            return null;
        }

        /// <summary>
        /// Method to reset config data from default masks in case no CCF has been loaded or a new CCF has to be generated.
        /// </summary>
        public void ResetOF4Config()
        {
            // Without a manager or defaults the reset does nothing.
            if (_mgr != null && _mgr.DefaultConfigData != null)
            {
                // The config word and the clamps come from this channel's offsets in the defaults.
                ConfigWord = BitConverter.ToUInt16(_mgr.DefaultConfigData, ConfigWordOffset);
                // Each of the three assignments goes through a setter, so the array is pushed to
                // the accessor three times; block bytes +2 to +5 keep their current values.
                HighClampValue = BitConverter.ToInt16(_mgr.DefaultConfigData, HighClampOffset);
                LowClampValue = BitConverter.ToInt16(_mgr.DefaultConfigData, LowClampOffset);
            }
        }
    }

    /// <summary>
    /// Page manager for the module: supplies resources, the profile, the page list and per-channel
    /// pages, and validates whole configurations.
    /// </summary>
    public class OF4PageMgr : ConfigPageMgrBase, IPageMgrValidation
    {
        /// <summary>
        /// Parsed into moduleInstance by both constructors.
        /// </summary>
        private const string moduleInstanceGuidStr = "a7632afe-d0a1-11e1-ba66-782bcbaafa49";
        /// <summary>
        /// Product code, type and vendor ID are passed to the ModuleProfileManager in
        /// InitializeModuleProfileMgr.
        /// </summary>
        private const ushort moduleProductCode = 0xd6;
        private const ushort moduleProductType = 0x0a;
        private const ushort moduleVendorID = 0x01;

        /// <summary>
        /// The parameterless form passes null for the module manager and the module to the base.
        /// </summary>
        public OF4PageMgr()
            : base(null, null, "")
        {
            moduleInstance = new System.Guid(moduleInstanceGuidStr);
        }

        public OF4PageMgr(IIOModuleManager moduleMgr, IIOModule module)
            : base(moduleMgr, module, "")
        {
            moduleInstance = new System.Guid(moduleInstanceGuidStr);
        }

        #region IModuleConfigPageMgr Overridden Methods
        protected override IModuleResourceMgr InitializeResourceManager()
        {
            return new OF4ResManager();
        }

        protected override IConfigPage CreateConfigPageInstance(System.Guid pageID, string catalogName, System.Version fwOSVersion)
        {
            // Each of the four channel page IDs gets its own container bound to channel 0 to 3;
            // any other page, such as the general page, is created by the base class.
            if (pageID == CommDefs.OF4Page0IDStr)
            {
                WPFControlContainer container0 = new WPFControlContainer(this, pageID, catalogName);
                SetContainerProperties(container0, 0, pageID);
                return container0;
            }
            else if (pageID == CommDefs.OF4Page1IDStr)
            {
                WPFControlContainer container1 = new WPFControlContainer(this, pageID, catalogName);
                SetContainerProperties(container1, 1, pageID);
                return container1;
            }
            else if (pageID == CommDefs.OF4Page2IDStr)
            {
                WPFControlContainer container2 = new WPFControlContainer(this, pageID, catalogName);
                SetContainerProperties(container2, 2, pageID);
                return container2;
            }
            else if (pageID == CommDefs.OF4Page3IDStr)
            {
                WPFControlContainer container3= new WPFControlContainer(this, pageID, catalogName);
                SetContainerProperties(container3, 3, pageID);
                return container3;
            }
            else
                return base.CreateConfigPageInstance(pageID, catalogName, fwOSVersion);

        }


        protected override void InitializeModuleProfileMgr()
        {
            try
            {
                // The profile XML comes from the embedded resource string; a parse failure lands
                // in the catch below.
                XElement xmlElement = XElement.Parse(OF4Resources.OF4);
                IDllModuleProfileProvider profileProvider = GetProfileProvider();

                this.moduleProfileMgr = new ModuleProfileManager(xmlElement, null, moduleProductCode, moduleProductType, moduleVendorID, this, profileProvider);
            }
            catch (Exception ex)
            {
                // The failure is logged and rethrown wrapped with a localized message, keeping the
                // original as the inner exception.
                logger_.ErrorFormat(ex.Message);
                throw new TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.CCWException(OF4Resources.InitOF4MgrFailedMessage, ex);
            }
        }

        private IDllModuleProfileProvider GetProfileProvider()
        {
            // Profiles are looked up in the directory that holds this assembly.
            string location = System.Reflection.Assembly.GetExecutingAssembly().Location;
            string profileFilePath = Path.GetDirectoryName(location);
            // The resource namespace is the full name of the declaring type,
            // SELDALOR.Expansion.OF4.OF4PageMgr.
            string profileResNS = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString();
            
            IDllModuleProfileProvider profileProvider = new DllModuleProfileProvider(profileFilePath, location, profileResNS);
            return profileProvider;
        }

        protected override SortedList<int, ModulePageInfo> GetConfigPageList()
        {
            // Keys fix the display order, with the general page first and then channels 0 to 3;
            // only the channel 0 entry passes true as its last argument.
            return new SortedList<int, ModulePageInfo>()
            {
                {0, new ModulePageInfo(CommDefs.GeneralPageID, OF4Resources.GeneralCaption, this.helpFileName, false)},
                {1, new ModulePageInfo(CommDefs.OF4Page0IDStr, GetPageName(0), this.helpFileName, true)},
                {2, new ModulePageInfo(CommDefs.OF4Page1IDStr, GetPageName(1), this.helpFileName, false)},
                {3, new ModulePageInfo(CommDefs.OF4Page2IDStr, GetPageName(2), this.helpFileName, false)},
                {4, new ModulePageInfo(CommDefs.OF4Page3IDStr, GetPageName(3), this.helpFileName, false)},
            };
        }
        
   

        protected override void SetDefaultPage()
        {
            // Channel 0's page opens by default.
            defaultPageID = CommDefs.OF4Page0IDStr;
        }

        // Return whether this is a UPOEPCORE or UPOECORE module.
        public override bool IsUPModule()
        {
            return false;
        }

        public override bool IsUPIOModule()
        {
            return false;
        }

        public override bool IsExpansionModule()
        {
            return true;
        }
        #endregion //IModuleConfigPageMgr Overridden Methods


        #region IPageMgrValidation Methods
        // CCF validation method.
        public List<string> ValidateConfigData(byte[] configData)
        {
            List<string> errorList = new List<string>();

            // With no registered pages there is nothing to check, and an empty list signals no
            // errors.
            if (PageInfoInstances == null || PageInfoInstances.Any<KeyValuePair<int, ModulePageInfo>>() == false)
            {
                return errorList;
            }

            foreach (KeyValuePair<int, ModulePageInfo> kvp in PageInfoInstances)
            {
                string pageIdStr = kvp.Value.PageID.ToString();
                // The general page maps to no channel and is skipped, so only channel pages are
                // validated.
                byte? channelID = GetChannelID(pageIdStr);
                OF4Validator ValidManager ;

                if (channelID != null)
                {
                    // A fresh validator per channel is built over the configData being checked,
                    // not over any model's array.
                    ValidManager = new OF4Validator(configData, (byte)channelID, pageIdStr);
                } else
                {
                    ValidManager = null;
                }

                if (ValidManager != null)
                {
                    List<string> errorListPerChannel = null;
                    // Errors are collected only when Validate returns false and supplies a
                    // non-null list.
                    if (ValidManager.Validate(out errorListPerChannel) == false)
                    {
                        if(errorListPerChannel != null)
                            errorList.AddRange(FormatErrorMessage(errorListPerChannel, (byte)channelID));
                    }
                }
            }
            

            return errorList;
        }

        private List<string> FormatErrorMessage(List<string> errList, byte channelID)
        {
            List<string> errorListPerChannel = new List<string>();
            // A null list produces an empty result.
            if (errList != null)
            {
                foreach (string error in errList)
                {
                    // The channel number is the first format argument and the message the second,
                    // so each error of channel 2 is formatted with 2.
                    errorListPerChannel.Add(string.Format(OF4Resources.OF4BuildErrorDescription, channelID, error));
                }
            }
            return errorListPerChannel;
        }

        private string GetPageName(int channelID)
        {
            string pageName = string.Empty;
            // Channels outside 0 to 3 fall back to channel 0's name.
            switch (channelID)
            {
                case 0:
                    pageName = OF4Resources.OF4CH0PageName;
                    break;
                case 1:
                    pageName = OF4Resources.OF4CH1PageName;
                    break;
                case 2:
                    pageName = OF4Resources.OF4CH2PageName;
                    break;
                case 3:
                    pageName = OF4Resources.OF4CH3PageName;
                    break;
                default:
                    pageName = OF4Resources.OF4CH0PageName;
                    break;
            }
            return pageName;
        }

        private byte? GetChannelID(string pageID)
        {
            // PageID arrives as a string, so each page GUID is converted and compared ignoring
            // case; anything else, including the general page, yields null.
            if (string.Equals(pageID, CommDefs.OF4Page0IDStr.ToString(), StringComparison.OrdinalIgnoreCase) == true)
            {
                return (byte)0;
            }
            else if (string.Equals(pageID, CommDefs.OF4Page1IDStr.ToString(), StringComparison.OrdinalIgnoreCase) == true)
            {
                return (byte)1;
            }
            else if (string.Equals(pageID, CommDefs.OF4Page2IDStr.ToString(), StringComparison.OrdinalIgnoreCase) == true)
            {
                return (byte)2;
            }
            else if (string.Equals(pageID, CommDefs.OF4Page3IDStr.ToString(), StringComparison.OrdinalIgnoreCase) == true)
            {
                return (byte)3;
            }
            return null;
        }
        #endregion


        /// <summary>
        /// Shared by all instances; used by InitializeModuleProfileMgr to log profile load
        /// failures.
        /// </summary>
        private static readonly ILog logger_ = LogManager.GetLogger(typeof(OF4PageMgr));


        private void SetScrollMinSize(WPFControlContainer container, double controlWidth, double controlHeight)
        {
            // The minimum size is scaled by the container's scale factor and truncated: a 400 by
            // 300.7 view with factors 1.25 and 1 gives 500 by 300.
            double containerWidth = controlWidth * container.ContainerScaleFactor.Width;

            double containerHeight = controlHeight * container.ContainerScaleFactor.Height;

            container.AutoScrollMinSize = new System.Drawing.Size((int)containerWidth, (int)containerHeight);
        }

        private void SetContainerProperties(WPFControlContainer generalContainer, byte channel, Guid pageID)
        {

            // A new view and view model are built for each page, bound to this manager and to the
            // given channel.
            SELDALOR.Expansion.OF4.View.OF4CtrlView of4CtrlView = new SELDALOR.Expansion.OF4.View.OF4CtrlView(
                    new SELDALOR.Expansion.OF4.ViewModel.OF4CtrlViewModel(this, channel, pageID.ToString(), false));

            // The view's minimum size is read here and later used to size the container's scroll
            // area.
            double containerAutoScrollMinizeWidth = of4CtrlView.MinWidth;
            double containerAutoScrollMinizeHeight = of4CtrlView.MinHeight;

            // The container is shown and docked to fill before its scroll minimum is set from the
            // view's size.
            generalContainer.AddUserControl(of4CtrlView);
            generalContainer.Visible = true;
            generalContainer.Dock = System.Windows.Forms.DockStyle.Fill;

            SetScrollMinSize(generalContainer, containerAutoScrollMinizeWidth, containerAutoScrollMinizeHeight);
        }
    }
}
