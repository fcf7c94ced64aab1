using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// Represents a monitoring status.
    /// </summary>
    public class AcfMonitoringStatus : AcfServiceProviderElement, IAcfMonitoringStatus
    {
        #region IAcfMonitoringStatus Members
        /// <summary>
        /// When overridden in a derived class, returns a value indicating whether the monitoring is active.
        /// </summary>
        /// <returns>True if the monitoring is active; otherwise false.</returns>
        protected virtual bool GetIsActiveCore() { return false; }
        /// <summary>
        /// IsActive is routed through the Core hooks. In this class the getter always reports false
        /// and the setter discards the value.
        /// </summary>
        private bool GetIsActive() { return this.GetIsActiveCore(); }
        /// <summary>
        /// When overridden in a derived class, sets a value indicating whether the monitoring is active.
        /// </summary>
        protected virtual void SetIsActiveCore(bool value) { }
        private void SetIsActive(bool value) { this.SetIsActiveCore(value); }

        /// <summary>
        /// Gets a value indicating if the monitoring is active.
        /// </summary>
        public bool IsActive { get { return GetIsActive(); } set { SetIsActive(value); } }

        #endregion
    }
}
