using System;

using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    // AcfMonitoringSession is not activated when the AcfMonitoringSession object is created

    /// <summary>
    /// The basic provider of the object model implementation for <see cref="IAcfMonitoringSession"/>.
    /// </summary>
    /// <threadsafety
    ///     level="None"
    ///     meaning="See individual members for their thread safety."
    /// />
    public class AcfMonitoringSession : AcfMonitoringSubscriptionCollectionProvider,
        IAcfMonitoringSession
    {
        /// <summary>
        /// Gets a value indicating whether or not the monitoring process is activated.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the monitoring process is currenly activated, 
        /// <b>false</b> if the monitoring process is currenly deactivated.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This function is called by <see cref="IsActive"/>.<see cref="Boolean.Get()"/> property.
        /// </para>
        /// </remarks>
        protected virtual Boolean GetIsActiveCore()
        {
            // The base session reports itself inactive; a newly created monitoring session is not
            // active until a derived class activates it.
            return false;
        }

        /// <summary>
        /// Activates or deactivates a monitoring process.
        /// </summary>
        /// <param name="value">
        /// <b>true</b> to activate a monitoring process, <b>false</b> to deactivate a monitoring process.
        /// </param>
        /// <remarks>
        /// <para>
        /// This function is called by <see cref="IsActive"/>.<see cref="Boolean.Set(Boolean)"/> property.
        /// </para>
        /// </remarks>
        protected virtual void SetIsActiveCore(Boolean value)
        {
        }

        #region AcfOnlineSessionByPcComm

        /// <summary>
        /// Gets or sets a value indicating whether or not the monitoring process is activated.
        /// </summary>
        /// <value>
        /// <b>true</b> if the monitoring process is currenly activated, 
        /// <b>false</b> if the monitoring process is currenly deactivated.
        /// </value>
        /// <remarks>
        /// <para>
        /// Set this value to <b>false</b>, it deactivates the monitoring process.
        /// </para>
        /// </remarks>
        public Boolean IsActive
        {
            get
            {
                return GetIsActiveCore();
            }

            set
            {
                // The base setter ignores the value, so setting true has no effect and IsActive
                // still reads false unless both core methods are overridden.
                SetIsActiveCore(value);
            }
        }

        /// <summary>
        /// Auto-property with no link to IsActive or to the monitoring flags; it defaults to false
        /// and only holds what callers assign.
        /// </summary>
        public Boolean IsLockAndPVEnabled
        {
            get;
            set;
        }

        #endregion IMonitoringSession
    }
}
