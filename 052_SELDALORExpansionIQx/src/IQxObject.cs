using System;
using System.Linq;
using SELDALOR.IOFramework;
using SELDALOR.DataAccessor;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.Expansion.IQx
{
    /// <summary>
    /// IQx data model to configure its functionality
    /// </summary>
    public class IQxObject
    {
        // Data model to configure the fields related to digital input

        const string IQ16PageIDStr = "ED2DD4BF-882D-4ae1-9E64-A1AB3BD7374A";
        /// <summary>
        /// These must equal the page IDs the managers pass in, or Has32ChannelInput treats the page
        /// as 16-channel.
        /// </summary>
        const string IQ32PageIDStr = "D28556D4-C2CD-4c67-B0EA-93FF1651F10E";
        /// <summary>
        /// One byte per input group. The low nibble holds the off-to-on time and the high nibble
        /// holds the on-to-off time, so each value ranges from 0 to 15.
        /// </summary>
        private byte[] _configData;
        private IConfigDataAccessor _configDataAccessor;
        private IModuleConfigPageMgr _mgr;
        private Guid _pageId;
        const byte InputOffToOnMask = 0x0F;
        const byte InputOnToOffMask = 0xF0;
        /// <summary>
        /// Constructor for IQx object
        /// </summary>
        /// <param name="mgr"></param>
        /// <param name="pageId"></param>
        public IQxObject(IModuleConfigPageMgr mgr, Guid pageId)
        {
            _mgr = mgr;
            _pageId = pageId;
            _configDataAccessor = mgr.DataAccessor;
            // The accessor is read straight from the manager, so a null manager throws here.
            InitializeConfigData(_configDataAccessor);
        }
        /// <summary>
        /// Get boolean to indicate if current module is IQ32
        /// </summary>
        public bool Is32ChannelInputModule
        {
            get
            {
                
                return Has32ChannelInput();
            }
        }
        /// <summary>
        /// Get the input1 off-to-on value from Config data
        /// </summary>
        public int Input1OffToOnValue
        {
            get
            {
                // For example, byte 0x3A gives an off-to-on value of 0xA, which is 10.
                return ((int)_configData[0] & InputOffToOnMask);
            }
            set
            {
                // Convert.ToByte throws OverflowException outside 0 to 255. Values from 16 to 255
                // pass and are then cut to the low nibble by the mask.
                byte byte0 = Convert.ToByte(value);
                SetConfigData(0, byte0, InputOffToOnMask);
            }
        }
        /// <summary>
        /// Get the input2 off-to-on  value from Config data
        /// </summary>
        public int Input2OffToOnValue
        {
            get
            {
                return ((int)_configData[1] & InputOffToOnMask);

            }
            set
            {
                byte byte0 = Convert.ToByte(value);
                SetConfigData(1, byte0, InputOffToOnMask);
            }
        }
        /// <summary>
        /// Get the input3 off-to-on  value from Config data
        /// </summary>
        public int Input3OffToOnValue
        {
            get
            {
                //IQ16 does not have input 3 so return 0.
                if (Is32ChannelInputModule)
                {
                    // On the 16-channel page, groups 3 and 4 always read as 0. The setter still
                    // writes the byte.
                    return (((int)_configData[2]) & InputOffToOnMask);
                }
                return 0;
            }
            set
            {
                byte byte0 = Convert.ToByte(value);
                SetConfigData(2, byte0, InputOffToOnMask);
            }
        }
        /// <summary>
        /// Get the input4 off-to-on  value from Config data
        /// </summary>
        public int Input4OffToOnValue
        {
            get
            {
                //IQ16 does not have input 4 so return 0.
                if (Is32ChannelInputModule)
                {
                    return (((int)_configData[3]) & InputOffToOnMask);
                }
                return 0;
            }
            set
            {
                byte byte0 = Convert.ToByte(value);
                SetConfigData(3, byte0, InputOffToOnMask);
            }
        }
        /// <summary>
        /// Get the input1 on-to-off  value from Config data
        /// </summary>
        public int Input1OnToOffValue
        {
            get
            {
                // For example, byte 0x3A gives an on-to-off value of 0x3A & 0xF0 = 0x30, shifted
                // down to 3.
                return (((int)_configData[0] & InputOnToOffMask) >> 4);
            }
            set
            {
                // The value is shifted into the high nibble before masking, so 3 becomes 0x30.
                // Values of 16 or more overflow past 255 and throw in Convert.ToByte.
                byte byte0 = Convert.ToByte(value << 4);
                SetConfigData(0, byte0, InputOnToOffMask);
            }
        }
        /// <summary>
        /// Get the input2 on-to-off  value from Config data
        /// </summary>
        public int Input2OnToOffValue
        {
            get
            {
               return (((int)_configData[1] & InputOnToOffMask) >> 4);
            }
            set
            {
                byte byte0 = Convert.ToByte(value << 4);
                SetConfigData(1, byte0, InputOnToOffMask);
            }
        }
        /// <summary>
        /// Get the input3 on-to-off  value from Config data
        /// </summary>
        public int Input3OnToOffValue
        {
           get
            {
                //IQ16 does not have input 3 so return 0.
                if (Is32ChannelInputModule)
                {
                   return (((int)_configData[2] & InputOnToOffMask) >> 4);                    
                }
                return 0;
            }
            set
           {
                byte byte0 = Convert.ToByte(value << 4);
                SetConfigData(2, byte0, InputOnToOffMask);
            }
        }
        /// <summary>
        /// Get the input4 on-to-off  value from Config data
        /// </summary>
        public int Input4OnToOffValue
        {
           get
            {
                //IQ16 does not have input 4 so return 0.
                if (Is32ChannelInputModule)
                {
                   return (((int)_configData[3] & InputOnToOffMask) >> 4);                   
                }
                return 0;
            }
            set
           {
                byte byte0 = Convert.ToByte(value << 4);
                SetConfigData(3, byte0, InputOnToOffMask);
            }
        }
        /// <summary>
        /// Check if it's in 32 channel input module
        /// </summary>
        /// <returns></returns>
        private bool Has32ChannelInput()
        {
            bool result = false;
            // Any page ID other than the two known ones is treated as 16-channel.
            if (_pageId == new Guid(IQ32PageIDStr))
            {
                result = true;
            }
            else if (_pageId == new Guid(IQ16PageIDStr))
            {
                result = false;
            }
            
            return result;
        }
        /// <summary>
        /// Initial the config data, set to the config data
        /// PARAMS::data accessor
        /// </summary>
        /// <param name="dataAccessor"></param>
        private void InitializeConfigData(IConfigDataAccessor dataAccessor)
        {
            if (dataAccessor != null)
            {
                // The whole configuration block is read as one item keyed by this GUID.
                _configData = (byte[])dataAccessor.GetConfigItemValue("7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED");
            }
            else
            {
                // A copy is taken so that edits never change the manager's default data.
                _configData = (byte[])_mgr.DefaultConfigData.Clone();
            }
        }
        /// <summary>
        /// Set the config data for the specific parameters, updated the changed data to data accessor
        /// PARAMS::dataindex byteValue mask
        /// </summary>
        /// <param name="dataindex"></param>
        /// <param name="byteValue"></param>
        /// <param name="mask"></param>
        private void SetConfigData(int dataindex, byte byteValue, byte mask)
        {
           // Only the bits selected by the mask are replaced, which keeps the other nibble of the
           // shared byte.
           BitMath.MaskedCopy(ref _configData[dataindex], byteValue, mask);
           // When an accessor is present, the whole array is written back after every single change.
           _configDataAccessor?.SetConfigItemValue("7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED", _configData);
        }
    }
}
