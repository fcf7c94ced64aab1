/*
 * Builds the status-event view of a DPI node: one port model per node port, whose event-entry
 * times are moved from raw timestamps to the drive's active time zone. The port list is rebuilt
 * whenever the node's port management reports changes. The model also tracks an online flag,
 * announced through OnlineStateChanged, and power-cycles the primary module or a port's default
 * module to reset a device. The node passed to the constructor is the shared state that every
 * member reads.
 */
using LORLEVEX.DefaultPresentationBuilders.Properties;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.Time;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace LORLEVEX.DefaultPresentationBuilders.DpiNode
{
  public class DpiDeviceStatusModel : IDeviceStatusModel, IRepositoryItem
  {
    private readonly ObservableCollection<IStatusEventPort> m_statusEventPorts = new ObservableCollection<IStatusEventPort>();
    /// <summary>
    /// Backing store for OnlineStateChanged; the add and remove accessors route handlers here, and
    /// GoOnline and GoOffline invoke it.
    /// </summary>
    private WeakEvent<EventArgs> m_onlineStateChangedEventArgs = new WeakEvent<EventArgs>();

    public event EventHandler<EventArgs> OnlineStateChanged
    {
      add
      {
        this.m_onlineStateChangedEventArgs.Add(value);
      }
      remove
      {
        this.m_onlineStateChangedEventArgs.Remove(value);
      }
    }

    public bool IsOnline { get; private set; }

    public ObservableCollection<IStatusEventPort> StatusEventPorts => this.m_statusEventPorts;

    /// <summary>
    /// The node is stored first because every later step reads it. The initial load runs before the
    /// updater is attached, so the port models exist before any change callback can rebuild them.
    /// </summary>
    public DpiDeviceStatusModel(IDpiNode dpiNode)
    {
      this.m_node = dpiNode;
      // The starting state comes from the node's connection. Afterwards it changes only through
      // GoOnline and GoOffline.
      this.IsOnline = !this.m_node.Connection.IsOffline();
      this.LoadStatusEventPorts();
      this.SetupUpdaterForPortManagementChanges();
    }

    public void GoOnline()
    {
      this.IsOnline = true;
      this.m_onlineStateChangedEventArgs.Invoke((object) this, EventArgs.Empty);
    }

    public void GoOffline()
    {
      this.IsOnline = false;
      this.m_onlineStateChangedEventArgs.Invoke((object) this, EventArgs.Empty);
    }

    /// <summary>
    /// A port number equal to the primary module's own port writes true to that module's
    /// PowerCycle. Any other number is looked up in the node's ports, and that port's default
    /// module is power-cycled.
    /// </summary>
    public async Task<LORLEVEX.Utilities.Result> ResetDevice(int portNumber)
    {
      IDpiDeviceInfoClass deviceInfo = this.m_node.PrimaryModule.DeviceInfo;
      // Preset to the reset-error result, so it is what the method returns when the port number
      // matches neither the primary module nor any port.
      LORLEVEX.Utilities.Result controlledResult = new LORLEVEX.Utilities.Result("log text", Resources.ResetErrorHeader, Resources.ResetError);
      if (portNumber == deviceInfo.PortNumber)
        controlledResult = await DataExtensions.WriteAsync(deviceInfo.PowerCycle, true);
      else
      {
        IDpiPort port;
        if (this.m_node.Ports.TryGetValue((byte) portNumber, out port))
          controlledResult = await DataExtensions.WriteAsync(port.DefaultModule.DeviceInfo.PowerCycle, true);
      }
      if (controlledResult.IsNotNull())
      {
        controlledResult.IsSuccess();
        return controlledResult;
      }
      return controlledResult;
    }

    public bool GetIsResetSupported(int portNumber)
    {
      IDpiDeviceInfoClass deviceInfo = this.m_node.PrimaryModule.DeviceInfo;
      if (portNumber == deviceInfo.PortNumber)
        return deviceInfo.PowerCycle.IsSupported;
      IDpiPort port;
      return !this.m_node.Ports.TryGetValue((byte) portNumber, out port) || port.DefaultModule.DeviceInfo.PowerCycle.IsSupported;
    }

    /// <summary>
    /// Returns true when the primary module or at least one port's default module supports
    /// PowerCycle. A node with no ports depends on the primary module alone.
    /// </summary>
    public bool GetIsResetSupported()
    {
      bool flag = false;
      if (this.m_node.PrimaryModule.DeviceInfo.PowerCycle.IsSupported)
        flag = true;
      foreach (KeyValuePair<byte, IDpiPort> port in this.m_node.Ports)
      {
        if (port.Value.DefaultModule.DeviceInfo.PowerCycle.IsSupported)
          flag = true;
      }
      return flag;
    }

    /// <summary>
    /// Every call discards the existing port models and builds new ones. When the node has no
    /// ports, or Ports is null, the collection is left empty.
    /// </summary>
    private void LoadStatusEventPorts()
    {
      this.m_statusEventPorts.Clear();
      if (this.m_node.Ports.IsNullOrEmpty<KeyValuePair<byte, IDpiPort>>())
        return;
      foreach (IDpiPort dpiPort in this.m_node.Ports.Select<KeyValuePair<byte, IDpiPort>, IDpiPort>((Func<KeyValuePair<byte, IDpiPort>, IDpiPort>) (x => x.Value)))
      {
        // The time-zone conversion runs before the model is added, so observers of the collection
        // never see the raw UTC text.
        IStatusEventPort eventPortModel = (IStatusEventPort) new DpiStatusEventPortModel(dpiPort);
        this.ChangeTimeToDriveTimeZone(eventPortModel);
        this.m_statusEventPorts.Add(eventPortModel);
      }
    }

    /// <summary>
    /// Changes the event entries from showing the raw data in UTC to drive time zone.
    /// Compares the current drive time zone ID with the list of time zones, and finds the correct time zone.
    /// If the current drive zone is a custom time zone, we create this time zone locally in this function.
    /// </summary>
    private void ChangeTimeToDriveTimeZone(IStatusEventPort portModel)
    {
      foreach (IStatusEventModel eventModel in portModel.StatusEventModels)
      {
        foreach (IEventEntryModel eventEntryModel in eventModel.EventEntryModels)
        {
          // Entries without time text are skipped. For the rest, the zone whose ID equals
          // ActiveTimeZoneID is applied; if no zone matches, the entry keeps its raw time.
          if (!eventEntryModel.Time.IsNullOrEmpty())
          {
            IDpiTimeClass time = this.m_node.PrimaryModule.Time;
            ushort dpiTimeZoneID = time.ActiveTimeZoneID.Data.Value;
            foreach (DpiTimeZone timeZone in time.TimeZones)
            {
              if ((int) timeZone.ID == (int) dpiTimeZoneID)
              {
                IDpiTimeZoneInfo timeZoneInfo;
                // ID 65535 (ushort.MaxValue) marks the custom zone. Its rules come from
                // CustomTimeZoneData rather than from the list entry, which supplies only the ID
                // and display name.
                if ((int) dpiTimeZoneID == (int) ushort.MaxValue)
                {
                  timeZoneInfo = (IDpiTimeZoneInfo) new DpiTimeZoneInfo(new DpiTimeZone(timeZone.ID, timeZone.DisplayName, time.CustomTimeZoneData.Data.Value));
                }
                else
                {
                  timeZoneInfo = (IDpiTimeZoneInfo) new DpiTimeZoneInfo(timeZone);
                }
                eventEntryModel.SetTimeToDriveTimeZone(timeZoneInfo.ModelTimeZoneInfo);
              }
            }
          }
        }
      }
    }

    private void SetupUpdaterForPortManagementChanges()
    {
      // Watches the node's PortManagement data with an infinite timeout and routes each update to
      // PortManagmentChanged.
      this.m_portManagmentUpdater = SingleUpdater.Create<FullPortArrangement>((IChangingData<FullPortArrangement>) this.m_node.PortManagement, Timeout.InfiniteTimeSpan, new Action<Datum<FullPortArrangement>, UpdateInfo>(this.PortManagmentChanged));
      this.m_portManagmentUpdater.CallbackData = CallbackData.OnlyChanged;
    }

    private void PortManagmentChanged(Datum<FullPortArrangement> pm, UpdateInfo ui)
    {
      // Updates are ignored once the node is disposed or when the arrangement carries no changes.
      // Otherwise all port models are rebuilt and the time conversion runs again.
      if (((ICacheableObject) this.m_node).IsDisposed || pm.Value.Changes.Count <= 0)
        return;
      this.LoadStatusEventPorts();
    }

    private IDpiNode m_node;
    private SingleUpdater m_portManagmentUpdater;
    private const ushort m_CustomTimeZoneID = 65535;
  }
}
