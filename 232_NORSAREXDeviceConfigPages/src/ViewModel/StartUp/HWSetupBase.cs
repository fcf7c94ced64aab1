/*
 * Base for hardware-setup view models that lazily fetch the system information file of the device
 * bound to WindowId and pass its changes to subclasses. The first read of SystemInfoFile looks up
 * the device configuration, subscribes to its ConfigurationChanged event and to the file's
 * PropertyChanged event, and caches the file. A configuration change drops the cached file and its
 * subscription, then reads SystemInfoFile again so the new file is fetched and passed to
 * UpdateSystemInfo, which subclasses override and which does nothing here.
 */
using System;
using Microsoft.Win32;
using NORSAREX.Base;
using NORSAREX.CustomControls;
using NORSAREX.Device.Configurations;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Services;
using NORSAREX.Dialogs;
using NORSAREX.Enums;
using NORSAREX.Globalization;
using NORSAREX.Logger;
using NORSAREX.ServiceProvider;
using NORSAREX.ViewModelCommon;

namespace NORSAREX.DeviceConfigPages.ViewModel.StartUp
{
    public abstract class HWSetupBase : ConfigViewModelBase
    {
        public HWSetupBase(int windowId)
            : base( windowId )
        {
        }

        /// <summary>
        /// hwSetupVm is accepted, but only windowId is passed on.
        /// </summary>
        protected HWSetupBase( int windowId, IHwSetupVM hwSetupVm )
            : this( windowId )
        {
        }

        protected ICIPFile SystemInfoFile
        {
            get
            {
                if ( systemInfoFile_ == null )
                {
                    var dvcCfg = DeviceServices.DevicesDataMgr.GetDeviceConfiguration( WindowId );
                    if ( dvcCfg == null )
                    {
                        // Either failed lookup throws LcException and leaves the cache null, so
                        // the next read tries again.
                        throw new LcException( ToString(), string.Format( "Failed to get the device configuration for device Id {0}", WindowId ) );
                    }

                    // LC00000-2001: Handling the device configuration changed event.
                    dvcCfg.ConfigurationChanged -= deviceConfiguration_ConfigurationChanged;
                    // Removing before adding keeps a single subscription, since this getter runs
                    // again after every configuration change.
                    dvcCfg.ConfigurationChanged += deviceConfiguration_ConfigurationChanged;

                    systemInfoFile_ = dvcCfg.GetConfigObject( ConfigObjectKeys.SystemInfoFile ) as ICIPFile;
                    if ( systemInfoFile_ == null )
                    {
                        throw new LcException( ToString(), string.Format( "Failed to get the system information file for device Id {0}", WindowId ) );
                    }

                    systemInfoFile_.PropertyChanged -= SystemInfoFile_PropertyChanged;
                    systemInfoFile_.PropertyChanged += SystemInfoFile_PropertyChanged;

                }

                return systemInfoFile_;
            }
        }

        protected void deviceConfiguration_ConfigurationChanged( object sender, EventArgs e )
        {
            var dvcCfg = sender as IDeviceConfiguration;
            if ( dvcCfg == null )
            {
                return;
            }

            if ( systemInfoFile_ != null )
            {
                // Detaching before clearing the cache stops the replaced file from still calling
                // UpdateSystemInfo; the getter then attaches to the new file.
                systemInfoFile_.PropertyChanged -= SystemInfoFile_PropertyChanged;
                systemInfoFile_ = null;
            }


            // The system information has changed, update the UI.
            UpdateSystemInfo( SystemInfoFile );
        }

        protected void SystemInfoFile_PropertyChanged( object sender, EventArgs e )
        {
            var systemInfoFile = sender as ICIPFile;
            if ( systemInfoFile != null )
            {
                UpdateSystemInfo( systemInfoFile );
            }
        }

        protected virtual void UpdateSystemInfo( ICIPFile systemInfoFile )
        {
        }

        private ICIPFile systemInfoFile_;
    }
}
