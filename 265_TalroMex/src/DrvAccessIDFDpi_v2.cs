/*
 * Extends the DPI device access so that a UDC host can make the device read-only. Both read-only
 * checks test the host's Mode support bit, and changes in the host's read-only status are passed
 * on as access-mode changes.
 */
using System;
using System.Windows.Forms;

using ZenmeTro;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.ControlIo;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Model.DPI.StatusEvent;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Model.DPI.DeviceLanguage;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using RA.Utilities;
using RA.IDF.GUI.IBaseUserControl;
using LORLEVEX.Utilities.Message;

namespace TalroMex
{
  /// <summary>
  /// Holds a real and a virtual value of one type side by side.
  /// </summary>
  class RealVirtData<TData>
  {
    public TData Real { get; set; }

    public TData Virtual { get; set; }
  }

  class DeviceAccessIDFDpi_v2 : DeviceAccessIDFDpi
  {
    protected IUDCHost m_udcHost;

    public DeviceAccessIDFDpi_v2(IModule module, eClientApp clientApp, IUDCHost udcHost)
      :base(module, clientApp)
    {
      // With a null host no event is subscribed, and the read-only checks rely on base behaviour.
      if (udcHost != null)
      {
        this.m_udcHost = udcHost;
        // Only hosts that also implement IUDCHost2 can trigger an access-mode change.
        if (this.m_udcHost is IUDCHost2)
        {
          ((IUDCHost2)this.m_udcHost).OnHostReadOnlyStatusChanged += new EventHandler(this.m_udcHost_OnHostReadOnlyStatusChanged);
        }
      }
    }

    private void m_udcHost_OnHostReadOnlyStatusChanged(object sender, EventArgs e)
    {
      // Events that arrive after disposal are dropped rather than raised on a disposed object.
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
      return (m_udcHost != null && EnumHelper.IsBitSetUInt32(m_udcHost.SupportBits, UDCHostSupportBits.Mode));
    }

    public override bool ReadOnlyMode
    {
      get
      {
        if (m_udcHost.IsNotNull() && EnumHelper.IsBitSetUInt32(m_udcHost.SupportBits, UDCHostSupportBits.Mode))
        {
          return true;//readonly mode
        }
        else
        {
          // Reached when the host is null or its Mode bit is clear.
          return base.ReadOnlyMode;
        }
      }
    }


  }//end class DeviceAccessIDFDpi_v2
}
