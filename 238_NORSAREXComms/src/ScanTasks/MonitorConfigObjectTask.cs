/*
 * Scan tasks that upload a configuration object from the device through an online session. When
 * the upload succeeds, the task tells the session about the uploaded object and attributes; when
 * it fails, it only logs. The first upload builds the config object from the session's device id
 * and the key, and later scans reuse that same instance. The subclass adds a countdown, so the
 * upload runs only a set number of times.
 */
using System;
using System.Threading;

using NORSAREX.Base;
using NORSAREX.CIPFactory;
using NORSAREX.Device.Configurations;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Interfaces.Comm;
using NORSAREX.Logger;

namespace NORSAREX.Comms.ScanTasks
{
    internal class MonitorConfigObjectTask : IScannableTask
    {
        private IOnlineSession Session { get; set; }
        private string ConfigObjectKey { get; set; }
        /// <summary>
        /// Passed unchanged to both the upload and the uploaded notification. Calling the
        /// constructor without ids gives an empty array.
        /// </summary>
        private readonly int[] attributeIds_;
        #region Constructor
        /// <summary>
        /// A key that is empty or only whitespace is rejected, along with a null one.
        /// </summary>
        private MonitorConfigObjectTask(IOnlineSession session, string configObjectKey)
        {
            if (session == null)
                throw new ArgumentNullException("session");

            if (String.IsNullOrWhiteSpace(configObjectKey))
                throw new ArgumentNullException("configObjectKey");

            Session = session;
            ConfigObjectKey = configObjectKey;
        }

        public MonitorConfigObjectTask(IOnlineSession session, string configObjectKey, params int[] attributeIds)
            : this(session, configObjectKey)
        {
            attributeIds_ = attributeIds;
        }

        #endregion

        #region IScannableTask
        public virtual void Execute()
        {
            MonitorConfigureObject();
        }

        #endregion
        #region IScannable Members

        public string FriendlyName
        {
            get
            {
                // The key is appended so tasks for different objects get different names. For
                // example, key "Info" gives "MonitorConfigObjectTaskInfo"; the subclass uses its
                // own type name in the same way.
                return (GetType().Name + ConfigObjectKey);
            }
        }

        #endregion

        protected void MonitorConfigureObject()
        {
            LcLogger.Debug(ToString(), "Monitor system information file");

            // Reading ConfigObject triggers lazy creation. If the factory returns null, this
            // throws, and the next scan tries to create it again.
            if (ConfigObject == null)
                throw new LcException(ToString(), "Cannot create the system information file instance.");

            lock (diagnoseLock_)
            {
                int deviceId = Session.DeviceId;

                // A failed upload is logged rather than thrown, so the scan continues.
                bool ret = Session.UploadConfigObject(ConfigObject, attributeIds_);

                if (ret)
                {
                    Session.OnConfigObjectUploaded(ConfigObject, attributeIds_);
                }
                else
                {
                    LcLogger.ErrorFormat(ToString(), "Failed to upload the configure object {0} for device Id {1}",
                        ConfigObjectKey,
                        deviceId);
                }
            }
        }

        private readonly object diagnoseLock_ = new object();

        private IConfigObject configObject_;
        private IConfigObject ConfigObject
        {
            get
            {
                if (configObject_ == null)
                {
                    // Created on first access and cached, so a later change to the session's
                    // device id does not rebuild it.
                    configObject_ = ConfigObjectFactory.CreateConfigObject(Session.DeviceId, ConfigObjectKey);
                }

                return configObject_;
            }
        }

    }

    internal class MonitorConfigObjectTaskWithTimes : MonitorConfigObjectTask, IScannableTaskWithTimes
    {
        public MonitorConfigObjectTaskWithTimes(IOnlineSession session, string configObjectKey, int scanTimes, params int[] attributeIds)
            : base(session, configObjectKey, attributeIds)
        {
            TimesLeft = scanTimes;
        }

        public override void Execute()
        {
            // The count goes down only after MonitorConfigureObject returns, so a scan that throws
            // does not use up a run. With scanTimes 2, there are two uploads; after that, each
            // call returns at the zero check.
            lock (diagnoseLock_)
            {
                if (TimesLeft == 0)
                {
                    return;
                }
                else
                {
                    MonitorConfigureObject();
                    TimesLeft -= 1;
                }
            }
        }

        #region IScannableTaskWithTimes Members

        public int TimesLeft { get; set; }
        /// <summary>
        /// This lock is separate from the base class's private lock of the same name. Execute holds
        /// this one while MonitorConfigureObject takes the base one.
        /// </summary>
        private readonly object diagnoseLock_ = new object();

        #endregion
    }

}
