using System;
using System.Collections.Generic;
using System.Reflection;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.ModelInterface.ScannerTask;
using TORLELIX.ServicesProvider;

namespace TORLELIX.UIFramework.ScannerTask
{
    /// <summary>
    ///     The base class of monitor pre-definition task
    /// </summary>
    public class MonitorTaskBase : IMonitorTaskItem, IScanItemTask
    {
        #region Field

        /// <summary>
        /// The logger
        /// </summary>
        private static GSRLogger logger_;

        /// <summary>
        /// Conditions for runing the task.
        /// </summary>
        private List<Func<bool>> conditions_;

        #endregion

        #region Property

        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <value>
        /// The logger.
        /// </value>
        protected static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    // GetCurrentMethod is the property getter, so DeclaringType is always
                    // MonitorTaskBase. Derived tasks log under the base class name.
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        #endregion

        #region IMonitorTaskItem Members

        /// <summary>
        /// Gets the condition list for running the task
        /// </summary>
        /// <value>
        /// The conditions.
        /// </value>
        public List<Func<bool>> Conditions
        {
            // The list is created on first access. Derived constructors add conditions through
            // this property.
            get { return conditions_ ?? (conditions_ = new List<Func<bool>>()); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has been added to the monitor queue[s].
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has been added; otherwise, <c>false</c>.
        /// </value>
        public bool HasAdded { get; set; }

        #endregion

        #region IScanItemTask Members

        /// <summary>
        /// Gets the time rate.
        /// </summary>
        /// <value>
        /// The time rate.
        /// </value>
        public virtual long TimeRate
        {
            // By default tasks are scanned at the slow data rate. Subclasses override this to poll
            // faster.
            get { return ScannerTimeConsts.SCAN_RATE_SLOW_DATA; }
        }

        #endregion

        /// <summary>
        /// Gets the device data manager.
        /// </summary>
        /// <value>
        /// The device data manager.
        /// </value>
        protected IDeviceDataManager DataMgr
        {
            // The service is looked up on every access and is null if it is not registered. The
            // members that use it, such as OnlineSession, then throw.
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager; }
        }

        /// <summary>
        /// Gets the online session.
        /// </summary>
        /// <value>The online session.</value>
        protected IOnlineSession OnlineSession
        {
            get
            {
                // This throws if there is no active device configuration, so callers should check
                // whether a device is loaded first.
                return DataMgr.ActiveDeviceConfiguration.OnlineSession;
            }
        }

        #region call back method and event define

        /// <summary>
        /// Executes the task.
        /// </summary>
        /// <param name="state">The state.</param>
        public virtual void Execute(object state)
        {
            DoTaskActions();
        }

        /// <summary>
        /// Gets the name of the task
        /// </summary>
        /// <value>
        /// The name of the task.
        /// </value>
        public string Name
        {
            // The runtime type name is used, so each subclass gets a distinct name without
            // overriding this property.
            get { return GetType().Name; }
        }

        /// <summary>
        /// Occurs when [task actions].
        /// </summary>
        public event EventHandler TaskActions;

        /// <summary>
        /// Raises the task action.
        /// </summary>
        protected virtual void DoTaskActions()
        {
            if (TaskActions != null)
            {
                TaskActions(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
