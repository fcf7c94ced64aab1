/*
 * Provides a diagnostics screen device whose size and content come from host services.
 * GetScreenSize reads the monitor width and height of the current application from the project
 * organizer service. Create builds a DiagnosticsMetaObject, sets its error-alert browse state from
 * the platform series, and gives it the device id and this object as its data service. It then
 * asks the screen manager to fill that meta object by id before InitScreen runs. Refresh moves the
 * device vertically and refreshes each child PanelDevice.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using IPVcEventPublisher = JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher.IPVcEventPublisher;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PanelDeviceLibrary;
using JALROTIX.PanelDeviceLibrary.MetaObjects;

namespace JALROTIX.PVcScreenEditorPackage
{
    class DiagnosticsDevice : ScreenDevice, IDeviceDataService
    {
        public DiagnosticsDevice(IServiceProvider sp, ScreenEditor screenEditor)
            : base(sp, screenEditor)
        {
        }

        #region IDeviceDataService Members

        Size IDeviceDataService.GetScreenSize()
        {
            // Stays 0 x 0 when the project organizer service cannot be found, so callers get an
            // empty size rather than an exception.
            Size dataSize = new Size(0, 0);

            ApplicationInfo info;
            IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService == null)
            {
                return dataSize;
            }
            prjOrgService.GetCurrentApplicationInfo(out info);
            dataSize.Width = info.MonitorWidth;
            dataSize.Height = info.MonitorHeight;
            return dataSize;
        }

        public override bool Create(int devId)
        {
            bool rc = false;
            IPVcScreenManager screenManager = Microsoft.VisualStudio.Shell.Package.GetGlobalService(
                typeof(SPVcBridgeServices)) as IPVcScreenManager;
            // Without the screen manager nothing is built and the method returns false.
            if (screenManager != null)
            {
                m_ScreenMetaObject = new DiagnosticsMetaObject(this);
                IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
                if (prjOrgService == null)
                {
                    // By this point m_ScreenMetaObject has already been replaced, but GetScreen
                    // and InitScreen are not called.
                    return false;
                }
                ApplicationInfo info;
                prjOrgService.GetCurrentApplicationInfo(out info);
                ((DiagnosticsMetaObject)m_ScreenMetaObject).SetDisplayErrorAlertBrowseState(info.PlatformInfo.Series == JALROTIX.CommonLibrary.Runtime.SystemInfo.PlatformSeriesEnum.PV800);

                ((MetaObject)m_ScreenMetaObject).Id = devId;
                ((MetaObject)m_ScreenMetaObject).SetDeviceDataService(this);
                // The meta object is passed by ref, so the screen manager may substitute its own
                // instance for the one built above.
                rc = screenManager.GetScreen(devId, ref m_ScreenMetaObject);
                // Runs whether or not GetScreen succeeded; only the returned rc reports the
                // outcome.
                InitScreen();
            }

            return rc;
        }

        public override void Refresh()
        {
            // Places the device 10 pixels below the meta object's absolute Y; for example, an AbsY
            // of 40 gives a Top of 50.
            this.Top = m_ScreenMetaObject.AbsY + 10;
            foreach (Control control in this.Controls)
            {
                // Only PanelDevice children get GetPos and their own Refresh; any other child
                // control is left to base.Refresh.
                if (control is PanelDevice)
                {
                    PanelDevice device = control as PanelDevice;
                    device.GetPos();
                    device.Refresh();
                }
            }
            base.Refresh();
        }
        #endregion

    }
}
