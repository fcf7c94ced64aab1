/*
 * A screen device for an alarm banner. Create builds an AlarmBannerMetaObject for the id,
 * registers this device as its data service and has the screen manager fill it. Through
 * IDeviceDataService, the meta object gets a screen size taken from the current application's
 * monitor dimensions. Refresh places the banner and then refreshes each child panel device.
 */
using System.Windows.Forms;
using System;
using JALROTIX.PanelDeviceLibrary;
using Microsoft.VisualStudio.Shell;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;
using System.Drawing;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.PVcPrjOrgPackage.Interfaces;

namespace JALROTIX.PVcScreenEditorPackage
{
  internal class AlarmBannerDevice : ScreenDevice, IDeviceDataService
  {   
    public AlarmBannerDevice(IServiceProvider sp, ScreenEditor screenEditor)
      : base(sp, screenEditor)
    {
    }

    Size IDeviceDataService.GetScreenSize()
    {
      Size size = new Size(0, 0);
      IPVcPrjOrgService dateService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

      // Without the project service the size stays 0 by 0.
      if (dateService == null)
        return size;
      ApplicationInfo appInfo;
      dateService.GetCurrentApplicationInfo(out appInfo);

      size.Width = (int)appInfo.MonitorWidth;
      size.Height = (int)appInfo.MonitorHeight;

      return size;
    }

    public override bool Create(int devId)
    {
      bool ret = false;
      IPVcScreenManager screenMgr = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;

      if (screenMgr != null)
      {
        m_ScreenMetaObject = new AlarmBannerMetaObject(this);
        m_ScreenMetaObject.Id = devId;
        m_ScreenMetaObject.SetDeviceDataService(this);

        ret = screenMgr.GetScreen(devId, ref m_ScreenMetaObject);

        // Runs even when GetScreen returns false; only a missing screen manager skips it and
        // returns false.
        InitScreen();
      }

      return ret;
    }

    public override void Refresh()
    {
      // The banner sits 10 pixels below the meta object's absolute Y, so AbsY 40 gives Top 50.
      Top = m_ScreenMetaObject.AbsY + 10;

      foreach (Control control in this.Controls)
      {
        if (control is PanelDevice)
        {
          PanelDevice pd = control as PanelDevice;
          pd.GetPos();
          pd.Refresh();
        }
      }
      base.Refresh();
    }
  }
}
