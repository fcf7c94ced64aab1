/*
 * Interprets a controller's plug-in support code string. "0" means not supported, "1" means
 * identification only, and "3" means feedback and identification. Blank strings, which come from
 * old projects, count as no support.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    using System;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.Properties;
    using TorvaZa.ConnectedComponentsWorkbench.Utilities;

    public class HSCSupportedModeParser
    {
        private const string NotSupportHSCPlugInValue = "0";
        private const string OnlySupportIdentificationValue = "1";
        private const string SupportFBAndIdentificationValue = "3";        
        
        private string plugInSupportValue = string.Empty;

        public HSCSupportedModeParser(string plugInSupportValue)
        {
            this.plugInSupportValue = plugInSupportValue;
        }

        /// <summary>
        /// Any non-blank value other than "0", including an unlisted one such as "2", reports
        /// motion as supported.
        /// </summary>
        public bool IsMotionSupported()
        {
            // plugInSupportValue == "" for the old projects, we assume HSC is not supported
            if (string.IsNullOrWhiteSpace(this.plugInSupportValue))
            {
                return false;
            }

            return string.Equals(this.plugInSupportValue, NotSupportHSCPlugInValue, StringComparison.OrdinalIgnoreCase) ? false : true;
        }

        /// <summary>
        /// True only for exactly "1". Blank and every other value give false.
        /// </summary>
        public bool IsIdentificationOnlySupported()
        {
            return string.Equals(this.plugInSupportValue, OnlySupportIdentificationValue, StringComparison.OrdinalIgnoreCase) ? true : false;
        }

        public bool IsFeedbackModeSupported()
        {
            if (string.IsNullOrWhiteSpace(this.plugInSupportValue))
            {
                return false;
            }

            // Tests the bit with value 2. "3" gives 3 & 2 = 2, so true, while "1" gives 1 & 2 = 0,
            // so false.
            return (Utility.Int16Parse(this.plugInSupportValue) & 2) == 0 ? false : true;
        }

        public eControllerSupportHSCMode GetCurrentControllerSupportHSCMode()
        {
            // plugInSupportValue == "" for the old projects, we assume HSC is not supported
            if (string.IsNullOrWhiteSpace(this.plugInSupportValue))
            {
                return eControllerSupportHSCMode.NotSupport;
            }

            // The switch is an exact ordinal match, so any value other than the three codes, such
            // as "2" or " 3", maps to NotSupport.
            switch (plugInSupportValue)
            {
                case NotSupportHSCPlugInValue:
                    return eControllerSupportHSCMode.NotSupport;
                case OnlySupportIdentificationValue:
                    return eControllerSupportHSCMode.IdentificationOnly;
                case SupportFBAndIdentificationValue:
                    return eControllerSupportHSCMode.FBAndIdentification;
                default:
                    return eControllerSupportHSCMode.NotSupport;
            }
        }
    }
}
