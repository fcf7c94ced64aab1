/*
 * Tracks whether a drive node is running by reading the Active flag of CommonStatus. Initialize
 * takes the configured node and sets up either a MultiUpdater over every drive port's CommonStatus
 * or a SingleUpdater on the primary module's CommonStatus. Both poll every five seconds and report
 * only changes. Each reported change raises DeviceRunning with a PortCheckBoxes holding the port
 * number and a flag that is true when the drive is not active. IsRunning does its own fresh reads,
 * and Close stops whichever updater was created.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.OperationComponents.Classes;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public class DsiDrive : IDevice
    {
        private MultiUpdater m_multiUpdater;
        private SingleUpdater m_updater;
        private IDsiNode m_node;

        public InitResult InitializeResult { get; private set; } = InitResult.GetUnstartedResult();

        /// <summary>
        /// Every access performs new status reads rather than using the updaters' values.
        /// </summary>
        public bool IsRunning { get { return IsDriveRunning(); } }

        public virtual void Initialize(IWorkflowConfiguration workflowConfiguration)
        {
            m_node = (IDsiNode)workflowConfiguration.ConfiguredNode;
            CheckIfDriveIsRunning(m_node);
            InitializeResult = new InitResult(Result.GetSuccessResult());
        }
        private void CheckIfDriveIsRunning(IDsiNode onlineNode)
        {
            if (onlineNode.IsMultiDrive)
            {
                SetupMultiDriveUpdater(onlineNode);
                return;
            }
            SetupSingleUpdater(onlineNode);
        }

        /// <summary>
        /// Returns true as soon as any drive port reports Active. Non-drive ports are skipped, and
        /// a node with no active drive gives false.
        /// </summary>
        private bool CheckIfMultiDriveRunning()
        {
            foreach (var item in m_node.Ports)
            {
                if (m_node.IsDrive(item.Value.ModuleId))
                {
                    var commonStatus = GetCommonStatusForModule(item.Value);
                    if (item.Value.ControlIo.CommonStatus.Data.Value.HasFlag(StdDriveCommonStatuses.Active))
                    {
                        return true;
                    }
                }
            }
            return false;

        }

        private void GetDriveStateChanged(Datum<StdDriveCommonStatuses> status)
        {
            StdDriveCommonStatuses data = status.Value;
            // The single-drive path passes a null port number, and the flag is the inverse of
            // Active.
            PropertyChanged(new PortCheckBoxes(null, !data.HasFlag(StdDriveCommonStatuses.Active)));
        }

        private bool IsDriveRunning()
        {
            if (m_node.IsMultiDrive) return CheckIfMultiDriveRunning();

            return GetCommonStatusForModule(m_node.PrimaryModule).Value.HasFlag(StdDriveCommonStatuses.Active);
        }

        private Datum<StdDriveCommonStatuses> GetCommonStatusForModule(IModule module)
        {
            Datum<StdDriveCommonStatuses> retVal = null;
            // A short-lived TaskToken is created for this one read and disposed afterwards.
            using (var token = new TaskToken())
            {
                retVal = module.Data.GetValue<IStdDriveControlIoClass>().CommonStatus.OpeningRead(token);
            }
            return retVal;
        }

        /// <summary>
        /// DeviceRunning subscriptions are stored here, and PropertyChanged raises them.
        /// </summary>
        WeakEvent<PortCheckBoxes> m_driveRunning = new WeakEvent<PortCheckBoxes>();
        public event EventHandler<PortCheckBoxes> DeviceRunning
        {
            add { m_driveRunning.Add(value); }
            remove { m_driveRunning.Remove(value); }
        }
        private void PropertyChanged(PortCheckBoxes checkBoxInfo)
        {
            m_driveRunning?.Invoke(this, checkBoxInfo);
        }

        private void SetupMultiDriveUpdater(IDsiNode onlineNode)
        {
            m_multiUpdater = new MultiUpdater(onlineNode);
            foreach (var item in onlineNode.Ports)
            {
                if (onlineNode.IsDrive(item.Value.ModuleId))
                {
                    m_multiUpdater.Items.Add(item.Value.ControlIo.CommonStatus);
                }
            }
            // Only changed values are delivered, polled every five seconds.
            m_multiUpdater.CallbackData = CallbackData.OnlyChanged;
            m_multiUpdater.UpdateInterval = new TimeSpan(0, 0, 5);
            m_multiUpdater.Update += UpdaterCallback;
        }

        private void UpdaterCallback(object sender, UpdaterEventArgs e)
        {
            foreach (var item in e.CurrentUpdates)
            {
                // Each update is cast to a status value whose Manager is taken as
                // IStdDriveModuleData to get its port number.
                IStdDriveCommonStatusValue statusValue = (IStdDriveCommonStatusValue)item.ChangingData;
                PropertyChanged(new PortCheckBoxes(((IStdDriveModuleData)statusValue.Manager).PortNumber, !statusValue.Data.Value.HasFlag(StdDriveCommonStatuses.Active)));
            }
        }

        private void SetupSingleUpdater(IDsiNode onlineNode)
        {
            IStdDriveControlIoClass statusIo = onlineNode.PrimaryModule.ControlIo;
            m_updater = SingleUpdater.Create(statusIo.CommonStatus, new TimeSpan(0, 0, 5), GetDriveStateChanged);
            m_updater.CallbackData = CallbackData.OnlyChanged;

        }

        public void Close()
        {
            // Null-conditional calls, because Initialize creates only one of the two updaters.
            m_multiUpdater?.Close();
            m_updater?.Close();
        }
    }
}
