using System;
using System.Windows.Forms;

using RA.Utilities;

namespace TalroMex
{
  class RealVirtData<TData>
  {
    public TData Real { get; set; }

    public TData Virtual { get; set; }
  }

  class DeviceAccessIDFDpi_v2 : DeviceAccessIDFDpi
  {
    protected RA.IDF.GUI.IBaseUserControl.IUDCHost m_udcHost;

    public DeviceAccessIDFDpi_v2(RA.IDF.DataModel.Module module, eClientApp clientApp, RA.IDF.GUI.IBaseUserControl.IUDCHost udcHost)
      :base(module, clientApp)
    {
      // With a null host there is no support bit to check, so read-only falls back to the base.
      if (udcHost != null)
      {
        this.m_udcHost = udcHost;
        // Only IUDCHost2 hosts raise read-only changes; older hosts never notify.
        if (this.m_udcHost is RA.IDF.GUI.IBaseUserControl.IUDCHost2)
        {
          ((RA.IDF.GUI.IBaseUserControl.IUDCHost2)this.m_udcHost).OnHostReadOnlyStatusChanged += new EventHandler(this.m_udcHost_OnHostReadOnlyStatusChanged);
        }
      }
    }

    private void m_udcHost_OnHostReadOnlyStatusChanged(object sender, EventArgs e)
    {
      // The host can still raise this event after the device has been disposed, so it is ignored
      // then.
      if (!base.IsDisposed)
      {
        base.OnAccessModeChanged(e);
      }
    }

    /// <summary>
    /// returns whether the device is immutable regardless of readonlymode.
    /// </summary>
    public override bool IsDeviceReadOnly()
    {
      return (m_udcHost != null && EnumHelper.IsBitSetUInt32(m_udcHost.SupportBits, RA.IDF.GUI.IBaseUserControl.UDCHostSupportBits.Mode));
    }

    public override bool ReadOnlyMode
    {
      get
      {
        // Treats the drive as read-only whenever the host sets the Mode support bit, whatever the
        // base mode says. The base value is used only when there is no host or the bit is clear.
        if (m_udcHost.IsNotNull() && EnumHelper.IsBitSetUInt32(m_udcHost.SupportBits, RA.IDF.GUI.IBaseUserControl.UDCHostSupportBits.Mode))
        {
          return true;//readonly mode
        }
        else
        {
          return base.ReadOnlyMode;
        }
      }
    }


  }//end class DeviceAccessIDFDpi_v2
}
