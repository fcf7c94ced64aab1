using System.Collections.Generic;
using PelreVo;
using DALMELIO.DrvAPI.Protocols.LanviNix;

namespace AdcAuditorWizard
{
    /// <summary>
    /// Contains all data gathered by the ADC Auditor
    /// </summary>
    public class AdcInfo
    {
        /// <summary>
        /// The port number selected in the Secondary Device Selector when the ADC Auditor started
        /// </summary>
        public int OfflineConnectedPort { get; set; }

        /// <summary>
        /// Has the drive been reset since the transmit events on the drive were disabled
        /// </summary>
        public bool IsHardRun { get; set; }

        /// <summary>
        /// All the DPI ports on the drive, sorted in port order.
        /// </summary>
        public SortedList<int, AdcPortInfo> PortInfo { get; private set; }

        /// <summary>
        /// Contains all the parameter values found in the ADC containers in the offline file
        /// </summary>
        public DeviceAccessDT OfflineDA { get; set; }

        /// <summary>
        /// Values analyzed in the drive to find torvodex-configured ADC options or safety controller connections
        /// </summary>
        public DeviceAccessDT OnlineDA { get; set; }

        /// <summary>
        /// Instance of DeviceAccessADCDt that is populated with data from the offline or online
        /// DeviceAccesses. Used to write data to the drive and access ADC enums and lists.
        /// </summary>
        public DeviceAccessAdcDt FullDA { get; set; }

        /// <summary>
        /// Message that will be sent to log pages in the dynamic tree view. 
        /// </summary>
        public List<LogEntry> ActionLog { get; private set; }

        /// <summary>
        /// Both collections exist from construction, so callers never have to check them for null.
        /// </summary>
        public AdcInfo()
        {
            PortInfo = new SortedList<int, AdcPortInfo>();
            ActionLog = new List<LogEntry>();
        }

        /// <summary>
        /// Find the port number of the safety card installed on the drive.
        /// </summary>
        /// <returns>The port of the safety card, or -1 if not installed or not being downloaded</returns>
        public int GetSafetyCardPort()
        {
            foreach (AdcPortInfo port in PortInfo.Values)
            {
                if (port.IsSafetyCard)
                {
                    // Only the first safety card found counts. If that card is not being
                    // downloaded, the result is -1 even when a later port also reports being a
                    // safety card.
                    return port.AttemptDownload ? port.PortNumber : -1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Same rule as GetSafetyCardPort: the first DLX port decides the result, and it gives -1
        /// unless that port is being downloaded.
        /// </summary>
        public int GetDlxPort()
        {
            foreach (AdcPortInfo port in PortInfo.Values)
            {
                if (port.IsDlx)
                {
                    return port.AttemptDownload ? port.PortNumber : -1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Check if the most recent write to the drive from the ADC Auditor returned an ADC failed-to-write notification
        /// </summary>
        public bool HasAtLeastOneWriteError()
        {
            foreach (AdcPortInfo port in PortInfo.Values)
            {
                if (port.FailedMessages.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Check if the most recent write to the drive from the ADC Auditor reported an un-safe configuration
        /// having to do with ToolsOk.
        /// </summary>
        public bool HasAtLeastOneConfigProblem()
        {
            foreach (KeyValuePair<int, AdcPortInfo> entry in PortInfo)
            {
                if (entry.Value.AdcConfigProblems.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Prepares for another download attempt. The log is cleared, ports not present offline are
        /// dropped, and the success flag is reset on the rest.
        /// </summary>
        internal void ResetDownload()
        {
            ActionLog.Clear();
            // The loop runs backwards, so RemoveAt does not shift the indexes still to be visited.
            for (int i = PortInfo.Count - 1; i >= 0; i--)
            {
                if (!PortInfo.Values[i].ExistsOffline)
                {
                    PortInfo.RemoveAt(i);
                }
                else
                {
                    PortInfo.Values[i].DownloadSucceeded = false;
                }
            }
        }
    }

    public class LogEntry
    {
        public string Description { get; set; }
        public LogType LogType { get; set; }
    }

    /// <summary>
    /// Contains data gathered on a port of the drive
    /// </summary>
    public class AdcPortInfo
    {
        /// <summary>
        /// This is also the key under which the port is stored in AdcInfo.PortInfo.
        /// </summary>
        public int PortNumber { get; private set; }

        /// <summary>
        /// Does this port exist offline?
        /// </summary>
        public bool ExistsOffline { get; set; } 

        public bool IsDlx { get; set; }
        
        public bool IsSafetyCard { get; set; }

        /// <summary>
        /// Setting for ADC Enabled and ADC Fail-on-Error, from offline DA
        /// </summary>
        public AdcUsageSetting Usage { get; set; }

        /// <summary>
        /// Passed through from the host string unchanged and written back the same way.
        /// </summary>
        public int SafetyPassword { get; set; }

        /// <summary>
        /// Is the user using the feature that allows overwriting of device info. 
        /// </summary>
        public bool AttemptDownload { get; set; }

        /// <summary>
        /// Did the feature to overwrite the device info succeed.
        /// </summary>
        public bool DownloadSucceeded { get; set; }

        /// <summary>
        /// ADC options the user is using that relate to "Tools OK"
        /// </summary>
        public List<TorvodexConfigInfo> AdcConfigProblems { get; private set; }

        /// <summary>
        /// Errors returned from an attempt to DPI-write to the ADC container for this port. Always 
        /// empty if the download was not attempted or did not return any messages.
        /// </summary>
        public List<DpiMsg> FailedMessages { get; private set; }

        /// <summary>
        /// The lists are created here and only exposed for reading and changing, never replaced.
        /// Code that holds a reference to them stays valid.
        /// </summary>
        public AdcPortInfo(int portNumber)
        {
            PortNumber = portNumber;
            AdcConfigProblems = new List<TorvodexConfigInfo>();
            FailedMessages = new List<DpiMsg>();
        }
    }

    /// <summary>
    /// Relates to the ADC "Tools OK Status Options"
    /// </summary>
    public class TorvodexConfigInfo
    {
        public AdcPortInfo Owner { get; set; }
        public string Description { get; set; }
        public bool IsError { get; set; }
        public string FullText { get; set; }
        public AdcUsageSetting OptionSetting { get; set; }
        public bool IsEdited { get; set; }
    }
}
