using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;
using System;
using TORLELIX.ModelInterface.ScannerTask;
using TORLELIX.ModelInterface;
using TORLELIX.ServicesProvider;

namespace TORLELIX.UIFramework.ScannerTask
{
    /// <summary>
    /// For to communication monitor command
    /// </summary>
    public class MonitorEthernetTask : MonitorTaskBase
    {
        /// <summary>
        /// Backing field for LinkObj property
        /// </summary>
        private IConfigObject linkObj_;

        /// <summary>
        /// Backing field for TCPIPObj property
        /// </summary>
        private IConfigObject tcpipObj_;

        /// <summary>
        /// Initializes a new instance of the <see cref="MonitorEthernetTask" /> class.
        /// </summary>
        public MonitorEthernetTask()
        {
            // The task runs only while the active device reports Ethernet link support. This
            // condition is read by whatever schedules the monitor tasks.
            Conditions.Add(IsEthernetLinkSupported);
        }

        /// <summary>
        /// Gets the Link object under Ethernet module.
        /// </summary>
        /// <value>
        /// The link object.
        /// </value>
        public IConfigObject LinkObj
        {
            get { return linkObj_; }
        }

        /// <summary>
        /// Gets the TCPIP interface object.
        /// </summary>
        /// <value>
        /// The TCPIP object.
        /// </value>
        public IConfigObject TCPIPObj
        {
            get { return tcpipObj_; }
        }

        /// <summary>
        /// Executes the specified state.
        /// </summary>
        /// <param name="state">The state.</param>
        public override void Execute(object state)
        {
            var session = state as IOnlineSession;

            // The upload is skipped when offline, but the actions and the conflict-detection event
            // below still run on the objects from the last successful upload.
            if (session != null && session.IsOnline)
            {
                // Each object is refreshed independently through ref. A failed upload is only
                // logged, and the field may keep its earlier value.
                if (!OnlineSession.UploadCIPObject(ref linkObj_, CIPDefConsts.CIP_EthernetLinkObj))
                {
                    Logger.Error("Upload Link object fail.");
                }

                if (!OnlineSession.UploadCIPObject(ref tcpipObj_, CIPDefConsts.CIP_TCPIPObj))
                {
                    Logger.Error("Upload TCPIP interface object fail.");
                }
            }

            DoTaskActions();
            // This is raised after TaskActions, so handlers of TaskActions see the new objects
            // before the status event fires.
            OnUpdateACDStatus();
        }

        /// <summary>
        /// Occurs when [ACD status updated].
        /// </summary>
        public event EventHandler<BoolEventArgs> ACDStatusUpdated;

        /// <summary>
        /// Raises the <see cref="E:ACDStatusUpdated" /> event.
        /// </summary>
        private void OnUpdateACDStatus()
        {
            // Before the first TCP/IP upload succeeds, no status event is raised at all.
            if (TCPIPObj != null)
            {
                bool acdCapable = CIPUtil.GetCIPObjectValue<bool>(TCPIPObj, TCPIPObjectFullNames.AcdCapable);
                var acdStatus = (AcdStatus) CIPUtil.GetCIPObjectValue<byte>(TCPIPObj, TCPIPObjectFullNames.AcdStatus);
                var acdState = (AcdState) CIPUtil.GetCIPObjectValue<byte>(TCPIPObj, TCPIPObjectFullNames.SelectAcd);

                // The result is true only when the device supports detection, has it selected, and
                // currently reports no conflict. Any other combination gives false.
                bool acdEnable = acdCapable && (acdState == AcdState.Enabled) && (acdStatus == AcdStatus.NoConflict);

                var args = new BoolEventArgs(acdEnable);

                // The event is read twice. A handler removed on another thread between the two
                // reads can cause a NullReferenceException.
                if (ACDStatusUpdated != null)
                {
                    ACDStatusUpdated(this, args);
                }
            }
        }

        /// <summary>
        /// Determines whether [is ethernet link supported].
        /// </summary>
        /// <returns></returns>
        private bool IsEthernetLinkSupported()
        {
            // A device with no loaded metadata counts as not supported, so the task stays idle.
            if ((DataMgr.ActiveDeviceMetaData == null) || !DataMgr.ActiveDeviceMetaData.IsFeatureSupported(FeatureMatrix.EthernetFeature))
            {
                return false;
            }

            return true;
        }
    }
}
