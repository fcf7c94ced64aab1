using System.Runtime.CompilerServices;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.Comm;
using NORSAREX.Device.Services;

namespace NORSAREX.ViewModelCommon
{
    /// <summary>
    /// View model of a configuration page of one device window. While the dirty trigger is
    /// enabled, every property change marks the device's working configuration dirty.
    /// </summary>
    public abstract class ConfigViewModelBase : ViewModelBase
    {
        protected ConfigViewModelBase(int windowId)
            : base(windowId)
        {
        }

        /// <summary>Off while a page fills itself, so loading does not count as a change.</summary>
        public bool IsDirtyTriggerEnabled { get; set; }

        /// <summary>The configuration of the device that the page shows.</summary>
        public IDeviceConfiguration WorkingConfig
        {
            get
            {
                var dataManager = DeviceServices.DevicesDataMgr;
                return dataManager == null ? null : dataManager.GetDeviceConfiguration(WindowId);
            }
        }

        /// <summary>The online session of the device; null when it has none.</summary>
        public IOnlineSession OnlineSession
        {
            get
            {
                var dataManager = DeviceServices.DevicesDataMgr;
                return dataManager == null ? null : dataManager.GetOnlineSession(WindowId);
            }
        }

        /// <summary>Fills the lists that the page's selections offer.</summary>
        public virtual void InitializeItemSources()
        {
        }

        /// <summary>Shows the configuration again, as it now stands.</summary>
        public virtual void CallRefreshConfigPage()
        {
        }

        /// <summary>Without a name, the calling property's name.</summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            var config = WorkingConfig;
            if (IsDirtyTriggerEnabled && config != null)
            {
                config.IsDirty = true;
            }
        }
    }
}
