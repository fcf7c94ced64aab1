/*
 * Reports whether the configured node's primary drive is running, judged by the Active flag in its
 * common status. Initialize stores the node and, when the primary module has control IO, creates
 * an updater that polls CommonStatus and passes each new state to DeviceRunning subscribers.
 * IsRunning does not use that updater; it makes its own read each time it is called. Close stops
 * the updater.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.OperationComponents.Classes;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public class DpiDrive: IDevice, IClosable, IDeviceConfiguration
    {
        #region Variables
        private SingleUpdater m_updater;
        /// <summary>
        /// Backs the DeviceRunning event; the add and remove accessors forward to it, and
        /// PropertyChanged invokes it with this object as sender.
        /// </summary>
        private WeakEvent<PortCheckBoxes> m_driveRunning = new WeakEvent<PortCheckBoxes>();
        private IDpiNode m_node;

        #endregion

        #region Properties
        public bool IsRunning
        {
            get { return this.IsDriveRunning(); }
        }

        public InitResult InitializeResult { get; private set; } = InitResult.GetUnstartedResult();
        #endregion

        #region Events
        public event EventHandler<PortCheckBoxes> DeviceRunning
        {
            add { m_driveRunning.Add(value); }
            remove { m_driveRunning.Remove(value); }
        }
        #endregion

        #region Public methods
        public virtual void Initialize(IWorkflowConfiguration workflowConfiguration)
        {
            m_node = (IDpiNode)workflowConfiguration.ConfiguredNode;
            SetupSingleUpdater(m_node);
            this.InitializeResult = new InitResult(Result.GetSuccessResult());
        }

        #endregion

        #region Event handlers


        /// <summary>
        /// Running means the Active flag is set; this is pushed to DeviceRunning
        /// subscribers.
        /// </summary>
        private void GetDriveStateChanged(Datum<StdDriveCommonStatuses> status)
        {
            StdDriveCommonStatuses driveStatus = status.Value;
            // The port part of the event data is always null here; only the running flag is
            // supplied.
            PortCheckBoxes driveIsRunning =new PortCheckBoxes( null, driveStatus.HasFlag(StdDriveCommonStatuses.Active));
            PropertyChanged(driveIsRunning);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Creates a new TaskToken for each call and does a blocking OpeningRead, so every
        /// IsRunning get makes a fresh read instead of using the polled value.
        /// </summary>
        private bool IsDriveRunning()
        {
            Datum<StdDriveCommonStatuses> isDriveRunning = null;
            using(TaskToken newToken = new TaskToken())
            {
                isDriveRunning = m_node.PrimaryModule.ControlIo.CommonStatus.OpeningRead(newToken);
            }

            return isDriveRunning.Value.HasFlag(StdDriveCommonStatuses.Active);
        }

        private void PropertyChanged(PortCheckBoxes checkBoxInfo)
        {
            m_driveRunning.Invoke(this, checkBoxInfo);
        }

        private void SetupSingleUpdater(IDpiNode onlineNode)
        {
            // When there is no primary module or no control IO, no updater is made; m_updater
            // stays null, which Close allows for with the null-conditional call.
            IStdDriveControlIoClass controlIO = onlineNode.PrimaryModule?.ControlIo;
            
            if(controlIO.IsNotNull())
            {
                // Polls CommonStatus on a five-second TimeSpan and routes each callback to
                // GetDriveStateChanged.
                m_updater = SingleUpdater.Create(controlIO.CommonStatus, new TimeSpan(0,0, 5), GetDriveStateChanged);
                m_updater.CallbackData = CallbackData.AllReturned;
            }
        }
        public void Close()
        {
            // Safe to call when Initialize found no control IO, since m_updater is then null.
            m_updater?.Close();
        }
        #endregion
    }
}
