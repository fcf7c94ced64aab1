/*
 * Stores two connection paths, one per RSLinx edition, and exposes the one that matches the
 * edition in use.
 */
using SELDALOR.ShellInterop;
using System;
using System.Xml.Serialization;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    public class DevicePreferences
    {
        /// <summary>
        /// The edition is checked on every get and set, so switching editions changes which stored
        /// path is read or written without copying any values.
        /// </summary>
        public string Micro800ConnectionPath
        {
            get
            {
                if (PreferencesRSLinxEdition.GetCurrentRSLinxEdition() == RSLinxEdition.RSLC)
                    return RSLCPath;
                else
                    return FTLPath;
            }
            set
            {
                if (PreferencesRSLinxEdition.GetCurrentRSLinxEdition() == RSLinxEdition.RSLC)
                    RSLCPath = value;
                else
                    FTLPath = value;
            }
        }

        [XmlElement("RSLCPath")]
        public string RSLCPath { get; set; }

        [XmlElement("FTLPath")]
        public string FTLPath { get; set; }
    }
}
