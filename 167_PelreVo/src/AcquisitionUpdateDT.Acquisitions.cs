/*
 * Wraps one shared AcquisitionUpdateDT object behind the parameter, status and control acquisition
 * interfaces, so each adapter forwards its calls to that object, usually tagged with its own port
 * number, and hands back its int result code. The two collection classes index port adapters with
 * a range check. ControlAcquisitionDT also caches the command, reference, status and feedback
 * values that its getters return, and restarts control once on first start. UpdatingParams records
 * which parameter IDs have received a value since it was last cleared.
 */
using System;
using System.Collections.Generic;
using ZenmeTro;
using PelreVo.My.Resources;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using System.Collections;

namespace PelreVo
{
    /// <summary>
    /// Every member forwards unchanged to the AcquisitionUpdateDT given at construction and returns
    /// that call's result code.
    /// </summary>
    public class ParameterAcquisitionDT : IParametersAcquisition
    {
        private AcquisitionUpdateDT m_AcqUpdateDT;
        internal ParameterAcquisitionDT(AcquisitionUpdateDT acqUpdateDT)
        {
            m_AcqUpdateDT = acqUpdateDT;
        }

        #region IParametersAcquisition Members

        public int StartUpdates(int UpdateRate, ZenmeTro.UpdatePriority Priority)
        {
            return m_AcqUpdateDT.StartParameterUpdates(UpdateRate, Priority);
        }

        public int StopUpdates()
        {
            return m_AcqUpdateDT.StopParameterUpdates();
        }

        public int AddUpdate(List<ParameterID> ParameterIDs)
        {
            return m_AcqUpdateDT.AddUpdate(ParameterIDs);
        }

        public int RemoveUpdate(List<ParameterID> ParameterIDs)
        {
            return m_AcqUpdateDT.RemoveUpdate(ParameterIDs);
        }

        public int GetUpdate(out List<ParameterID> ParameterIDs)
        {
            return m_AcqUpdateDT.GetUpdate(out ParameterIDs);
        }
        #endregion
    }
    public class StatusAcquisitionCollectionDT : StatusAcquisitionCollection
    {
        internal StatusAcquisitionCollectionDT(IList<StatusAcquisition> list) : base(list)
        {
        }

        /// <summary>
        /// Any index outside 0 to Count-1 throws ArgumentException. For example, with Count 2,
        /// index 2 throws.
        /// </summary>
        public override StatusAcquisition this[int nPortValue]
        {
            get
            {
                if (nPortValue < 0 || nPortValue >= Count)
                    throw new ArgumentException();
                return Items[nPortValue];
            }
        }
    }
    /// <summary>
    /// The port number passed to the base constructor is the PortNumber sent with each forwarded
    /// call.
    /// </summary>
    public class StatusAcquisitionDT : StatusAcquisition
    {
        private AcquisitionUpdateDT m_AcqUpdateDT;
        internal StatusAcquisitionDT(AcquisitionUpdateDT acqUpdateDT, int nPortNumber) : base(acqUpdateDT.DeviceAccessObj, nPortNumber)
        {
            m_AcqUpdateDT = acqUpdateDT;
        }

        #region IStatusAcquisition Members

        public override int StartUpdates()
        {
            return m_AcqUpdateDT.StartStatusFeedbackUpdates(PortNumber);
        }

        public override int StopUpdates()
        {
            return m_AcqUpdateDT.StopStatusFeedbackUpdates(PortNumber);
        }

        public override int GetStatusText(out string strStatusText)
        {
            return m_AcqUpdateDT.GetStatusText(PortNumber, out strStatusText);
        }

        #endregion
    }


    public class ControlAcquisitionCollectionDT : ControlAcquisitionCollection
    {
        internal ControlAcquisitionCollectionDT(IList<ControlAcquisition> list) : base(list)
        {
        }

        /// <summary>
        /// Same range rule as the status collection: an out-of-range index throws
        /// ArgumentException.
        /// </summary>
        public override ControlAcquisition this[int nPortValue]
        {
            get
            {
                if (nPortValue < 0 || nPortValue >= Count)
                    throw new ArgumentException();
                return Items[nPortValue];
            }
        }

    }
    public class ControlAcquisitionDT : ControlAcquisition
    {
        private AcquisitionUpdateDT m_AcqUpdateDT;
        /// <summary>
        /// The getters return these fields. In this class only m_Command and m_Reference are
        /// assigned, by SetLogicCommandAndReference.
        /// </summary>
        internal int m_Status;
        internal int m_Reference;
        internal int m_Command;
        internal int m_Feedback;
        internal bool m_bIsSIConnection;
        internal string m_strStatus = "";
        internal string m_strFeedback = "";
        /// <summary>
        /// Limits the stop-and-restart step in StartControl to one run per instance.
        /// </summary>
        private bool m_bRestartedControl;

        /// <summary>
        /// The base constructor reads acqUpdateDT.Status[nPortNumber], so that collection must
        /// already hold this port, or its indexer throws ArgumentException.
        /// </summary>
        internal ControlAcquisitionDT(AcquisitionUpdateDT acqUpdateDT, int nPortNumber) : 
            base(acqUpdateDT.DeviceAccessObj, nPortNumber, acqUpdateDT.Status[nPortNumber])
        {
            m_AcqUpdateDT = acqUpdateDT;
            int nIsSI;
            m_AcqUpdateDT.DeviceAccessObj.GetConnectedPortIsSI(out nIsSI);
            // Only a reported value of exactly 1 counts as SI. The flag chooses the text
            // conversion used by ReferenceText and the string overload.
            m_bIsSIConnection = (nIsSI == 1);
        }
        #region IControlAcquisition Members

        public override int StartControl(ref int DriveControlTimeout)
        {
            Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.ffff", DateTimeFormatInfo.InvariantInfo) + "AcquisitionUpdateDT::StartControl" +"(DriveControlTimeout "+DriveControlTimeout+")");
            int nReturn = base.StartControl(ref DriveControlTimeout);
            // A nonzero code from the base check returns before the acquisition object is asked to
            // start control.
            if (nReturn != 0)
                return nReturn;

            nReturn = m_AcqUpdateDT.StartControl(PortNumber, ref DriveControlTimeout);
            Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.ffff", DateTimeFormatInfo.InvariantInfo) + "AcquisitionUpdateDT::StartControl" + " updated DriveControlTimeout to " + DriveControlTimeout);
            // This block runs on the first call whatever code the start returned. The flag is set
            // before the recursive call, so the inner call skips this block. The outer call then
            // returns the inner call's code, and DriveControlTimeout ends up with the value the
            // inner call wrote.
            if (!m_bRestartedControl)
            {
                StopControl();
                // We need to kill and restart control to get around a bug in the drive tools com server that causes
                // the name resolution to fail for the rolling timeout.
                m_bRestartedControl = true;
                nReturn = StartControl(ref DriveControlTimeout);
            }

            return nReturn;
        }

        /// <summary>
        /// The path comes from the default value of the LocalServer32 registry key. It falls back
        /// to the fixed path when the key is absent or the value is missing. versionInfo stays null
        /// when the file cannot be read.
        /// </summary>
        public void GetDriveToolsComServerVersion(out FileVersionInfo versionInfo)
        {
            versionInfo = null;
            //HKEY_CLASSES_ROOT\CLSID\{60BA0955-B8AF-11D3-9495-0060B0F8E92E}\LocalServer32

            string strComPath="C:\\Program Files\\Fenlevio Automation\\Common\\Components\\RAComSrv.exe";
            try
            {
                Microsoft.Win32.RegistryKey subKey = 
                    Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("CLSID\\{60BA0955-B8AF-11D3-9495-0060B0F8E92E}\\LocalServer32", false);
                if (subKey != null)
                {
                    strComPath = (string)subKey.GetValue("", strComPath);
                    // Sometimes returning with quotes.
                    strComPath = strComPath.Replace("\"", "");
                
                }
            }
            catch
            {
                // Restores the fixed path, so any failure while reading the registry still leaves
                // a usable fallback.
                strComPath = "C:\\Program Files\\Fenlevio Automation\\Common\\Components\\RAComSrv.exe";
            }

            try
            {
                // Open the RAComSrv.exe and get version info.
                versionInfo = FileVersionInfo.GetVersionInfo(strComPath);
            }
            catch (Exception)
            {
                // Application can continue even if it cannot open the RAComSrv.exe
            }
        }

        /// <summary>
        /// StartControl's one-time restart also calls this.
        /// </summary>
        public override int StopControl()
        {
            return m_AcqUpdateDT.StopControl(PortNumber);
        }

        public override int Reference
        {
            get
            {
                return m_Reference;
            }
            set
            {

                // Sends the cached command with the new reference and throws on a nonzero code.
                // The fields are updated before the forward call, so after a failure the getter
                // already returns the new value.
                if (SetLogicCommandAndReference(m_Command, value) != 0)
                    throw new Exception(PelreVoResource.Reference_Error);
            }
        }

        public override string ReferenceText
        {
            get
            {
                try
                {
                    // Converting with the SI flag, any exception is returned as an empty string
                    // rather than thrown.
                    return StatusAcq.ReferenceToText(m_Reference, m_bIsSIConnection);
                }
                catch
                {
                    return "";
                }
            }
            set
            {
                // A parse failure in TextToReference propagates from this setter.
                Reference = StatusAcq.TextToReference(value, m_bIsSIConnection);
            }
        }

        public override int LogicCommand
        {
            get
            {
                return m_Command;
            }
            set
            {
                // Mirrors the Reference setter: the new command is sent with the cached reference.
                if (SetLogicCommandAndReference(value, m_Reference) != 0)
                    throw new Exception(PelreVoResource.LogicCommand_Error);
            }
        }

        public override int SetLogicCommandAndReference(int nLogicCommand, int nReference)
        {
            // Caches both values before forwarding, so the getters report the requested values
            // even when the forward call fails.
            m_Command = nLogicCommand;
            m_Reference = nReference;
            return m_AcqUpdateDT.SetLogicCommandAndReference(PortNumber, nLogicCommand, nReference);
        }

        public override int SetLogicCommandAndReference(int nLogicCommand, string strReference)
        {
            // Converts the text with the SI flag and then takes the same path as the int overload.
            int nReference = StatusAcq.TextToReference(strReference, m_bIsSIConnection);
            return SetLogicCommandAndReference(nLogicCommand, nReference);
        }

        public override int LogicStatus
        {
            get 
            {
                return m_Status;
            }
        }
        public override string StatusText
        {
            get { return m_strStatus; }
        }
        public override int Feedback
        {
            get
            {
                return m_Feedback;
            }
        }
        public override string FeedbackText
        {
            get { return m_strFeedback; }
        }

        #endregion
    }
    internal class UpdatingParams
    {
        /// <summary>
        /// Maps each needed parameter ID to whether a value has arrived for it since the last
        /// ClearHave.
        /// </summary>
        private Dictionary<ParameterID, bool> m_HaveUpdate = new Dictionary<ParameterID, bool>();
        private bool m_bDidUpdate = false;
        public void AddNeed(ParameterID paramID)
        {
            // Dictionary.Add throws ArgumentException for an ID that is already present. A new
            // need also resets DidUpdate.
            m_HaveUpdate.Add(paramID, false);
            m_bDidUpdate = false;
        }
        public void RemoveNeed(ParameterID paramID)
        {
            // Removing an unknown ID does nothing, and DidUpdate is left unchanged.
            m_HaveUpdate.Remove(paramID);
        }
        public void ClearHave()
        {
            // The keys are copied first because assigning through the indexer while enumerating
            // Keys would invalidate the enumerator.
            List<ParameterID> keyList = new List<ParameterID>(m_HaveUpdate.Keys);
            foreach (ParameterID paramID in keyList)
            {
                m_HaveUpdate[paramID] = false;
            }
            m_bDidUpdate = false;
        }
        public void SetHave(ParameterID paramID, bool bHave)
        {
            // IDs not registered through AddNeed are ignored rather than added.
            if (m_HaveUpdate.ContainsKey(paramID))
                m_HaveUpdate[paramID] = bHave;
        }
        /// <summary>
        /// True when every tracked ID is marked. With no IDs tracked, the loop never runs, so this
        /// is true.
        /// </summary>
        public bool HaveAll
        {
            get
            {
                foreach (bool bHave in m_HaveUpdate.Values)
                {
                    if (!bHave)
                        return false;
                }
                return true; 
            }
        }
        /// <summary>
        /// Only set by callers. AddNeed and ClearHave reset it to false.
        /// </summary>
        public bool DidUpdate
        {
            get { return m_bDidUpdate; }
            set { m_bDidUpdate = value; }
        }
    }
}
