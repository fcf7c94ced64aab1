/*
 * Adds host-driven read-only control to the v2 access class. When the host's support bits have
 * SEC_READ_ONLY set, the device reports itself read-only. If the host also implements IUDCHost2,
 * its read-only status change event is passed on as an access-mode change, but only while this
 * instance is not disposed.
 */
using System;

using ZenmeTro;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.ControlIo;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.Diagnostics;
using LORLEVEX.Model.DSI.DpiExtensions;
using LORLEVEX.Model.DSI.FileGroups;
using LORLEVEX.Model.DSI.Faults;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;
using RA.Utilities;
using RA.IDF.GUI.IBaseUserControl;
using LORLEVEX.Utilities.Message;

namespace TalroMex
{
    public class DeviceAccessIDFDsi_v3 : DeviceAccessIDFDsi_v2
    {
        internal IUDCHost m_udcHost; 
        public DeviceAccessIDFDsi_v3(IModule module, eClientApp clientApp, IUDCHost udcHost)
            : base(module, clientApp)
        {
            // A null host leaves m_udcHost null, so IsDeviceReadOnly returns false and
            // ReadOnlyMode falls back to the base class.
            if (udcHost != null)
            {
                m_udcHost = udcHost;

                if (m_udcHost is IUDCHost2)
                {
                    (m_udcHost as IUDCHost2).OnHostReadOnlyStatusChanged += new EventHandler(m_udcHost_OnHostReadOnlyStatusChanged);
                }
            }
        }

        void m_udcHost_OnHostReadOnlyStatusChanged(object sender, EventArgs e)
        {
            if (!(this.IsDisposed))
            {
                OnAccessModeChanged(e);
            } // dev not disposed ...
        }
        
        #region Privates / Internals

        public override bool IsDeviceReadOnly()
        {
            return m_udcHost != null && (m_udcHost.SupportBits.IsBitSetUInt32(UDCHostSupportBits.SEC_READ_ONLY));
        }

        /// <summary>
        /// The host flag wins; otherwise the base class decides, so either one can make the device
        /// read-only.
        /// </summary>
        public override bool ReadOnlyMode
        {
            get
            {
                if (m_udcHost.IsNotNull() && m_udcHost.SupportBits.IsBitSetUInt32(UDCHostSupportBits.SEC_READ_ONLY))
                {
                    return true;
                }

                return base.ReadOnlyMode;
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// The copy gets the same host object, so with an IUDCHost2 host it adds its own handler to
        /// that host's event.
        /// </summary>
        public override DeviceAccess Clone()
        {
            return new DeviceAccessIDFDsi_v3(this.m_BaseModule, this.ClientAppType, m_udcHost);
        }
        #endregion


    }
}
