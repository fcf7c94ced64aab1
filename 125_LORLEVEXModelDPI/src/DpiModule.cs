/*
 * Exposes a DPI device as one module. Each feature property pulls its class object out of the
 * module's Data store by interface type, and the StdDrive interface members read the same store,
 * so one module serves both the DPI and StdDrive views. Optional features such as CommIo and the
 * routers are reached through TryGet methods rather than through getters. Port placement is worked
 * out once, on first use, through a Lazy that MovedInNodeTree creates; the constructor calls it so
 * the Lazy exists before Port, PortNumber or IsVirtualDevice are read.
 */
using System;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns.NameDescription;
using LORLEVEX.Model.DPI.CipAccess;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DPI.ControlIo;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.DeviceLanguage;
using LORLEVEX.Model.DPI.DeviceLogix;
using LORLEVEX.Model.DPI.Diagnostics;
using LORLEVEX.Model.DPI.DisplayLanguage;
using LORLEVEX.Model.DPI.DynamicPeripheral;
using LORLEVEX.Model.DPI.File;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Model.DPI.HighSpeedTrend;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.Password;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Model.DPI.PortVerification;
using LORLEVEX.Model.DPI.ProcessDisplay;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Model.DPI.Router;
using LORLEVEX.Model.DPI.StatusEvent;
using LORLEVEX.Model.DPI.Time;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Parameters;
using System.Diagnostics;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive.Router;

namespace LORLEVEX.Model.DPI
{
  /// <summary>
  /// A DPI-family device in which all the functionality is provided at once. If you want to have the different functionality object in different process units (or maybe a different functionality used multiple times at once in one unit), you should use all the different DpiFunctionalityModule classes instead, which can then be combined into one device.
  /// </summary>
  [DebuggerStepThrough]
  public class DpiModule : Module, IDpiModule
  {
    public DpiModule(DpiId id)
      : base(id)
    {
      // Without this call m_portInfo stays null, and Port, PortNumber, IsRealDevice and
      // IsVirtualDevice throw a NullReferenceException when read.
      MovedInNodeTree(); // Call this even though the device may not be in the node tree, because we probably won't ever place it in another node tree.
    }
    
    /// <summary>
    /// Each getter looks up the feature object in Data by its interface type on every read, and
    /// this class caches none of them.
    /// </summary>
    public IDpiCipAccessClass CipAccess { get { return Data.GetValue<IDpiCipAccessClass>(); } }
    public IDpiConfigClass Config { get { return Data.GetValue<IDpiConfigClass>(); } }
    public IDpiControlIoClass ControlIo { get { return Data.GetValue<IDpiControlIoClass>(); } }
    public IDpiDeviceInfoClass DeviceInfo { get { return Data.GetValue<IDpiDeviceInfoClass>(); } }
    public IDpiDeviceLanguageClass DeviceLanguage { get { return Data.GetValue<IDpiDeviceLanguageClass>(); } }
    public IDpiDeviceLogixClass DeviceLogix { get { return Data.GetValue<IDpiDeviceLogixClass>(); } }
    public IDpiDiagnosticsClass Diagnostics { get { return Data.GetValue<IDpiDiagnosticsClass>(); } }
    public IDpiDisplayLanguageClass DisplayLanguage { get { return Data.GetValue<IDpiDisplayLanguageClass>(); } }
    public IDpiDynamicPeripheralClass DynamicPeripheral { get { return Data.GetValue<IDpiDynamicPeripheralClass>(); } }
    public IDpiFileClass File { get { return Data.GetValue<IDpiFileClass>(); } }
    public IDpiFileGroupsClass FileGroup { get { return Data.GetValue<IDpiFileGroupsClass>(); } }
    public IDpiHighSpeedTrendClass HighSpeedTrend { get { return Data.GetValue<IDpiHighSpeedTrendClass>(); } }
    /// <summary>
    /// The explicit ModuleId members cast the ModuleId inherited from Module to the ID type that
    /// each interface expects.
    /// </summary>
    DpiId IDpiModule.ModuleId { get { return (DpiId)ModuleId; } }
    public IDpiParametersClass Parameters { get { return Data.GetValue<IDpiParametersClass>(); } }
    public IDpiPasswordClass Password { get { return Data.GetValue<IDpiPasswordClass>(); } }
    public IDpiPeripheralPortsClass PeripheralPorts { get { return Data.GetValue<IDpiPeripheralPortsClass>(); } }
    public IDpiPortVerificationClass PortVerification { get { return Data.GetValue<IDpiPortVerificationClass>(); } }
    public IDpiProcessDisplayClass ProcessDisplay { get { return Data.GetValue<IDpiProcessDisplayClass>(); } }
    public IDpiRatingTableClass RatingTable { get { return Data.GetValue<IDpiRatingTableClass>(); } }
    public IDpiStatusEventClass StatusEvent { get { return Data.GetValue<IDpiStatusEventClass>(); } }
    public IDpiTimeClass Time { get { return Data.GetValue<IDpiTimeClass>(); } }
    // Necessary wrappers for the compatibility interfaces.
    IStdDriveControlIoClass IStdDriveModule.ControlIo { get { return Data.GetValue<IStdDriveControlIoClass>(); } }
    IStdDriveDeviceInfoClass IStdDriveModule.DeviceInfo { get { return Data.GetValue<IStdDriveDeviceInfoClass>(); } }
    IStdDriveDisplayLanguageClass IStdDriveModule.DisplayLanguage { get { return Data.GetValue<IStdDriveDisplayLanguageClass>(); } }
    DraroVioId IStdDriveModule.ModuleId { get { return (DraroVioId)this.ModuleId; } }
    /// <summary>
    /// The StdDrive parameters view returns the IDpiParametersClass object stored in Data, not the
    /// result of a separate lookup under IStdDriveParameterClass.
    /// </summary>
    IStdDriveParameterClass IStdDriveModule.Parameters { get { return Data.GetValue<IDpiParametersClass>(); } }

    /// <summary>
    /// Unlike the getters above, these methods report through their return value whether Data holds
    /// the feature, so callers can probe for optional features.
    /// </summary>
    public bool TryGetCommIo(out IStdDriveCommIoClass commIo)
    {
      return this.Data.TryGetValue(out commIo);
    }
    public bool TryGetRouter(out IDpiRouterClass router)
    {
      return this.Data.TryGetValue(out router);
    }
    /// <summary>
    /// The StdDrive router is looked up under its own interface type, so its result does not depend
    /// on what TryGetRouter finds.
    /// </summary>
    bool IStdDriveModule.TryGetRouter(out Model.StdDrive.Router.IStdDriveRouterClass router)
    {
      return this.Data.TryGetValue(out router);
    }
    public INameDescriptionClass NameDescription { get { return Data.GetValue<INameDescriptionClass>(); } }

    IStdDriveNode IStdDriveModule.Node { get { return this.Node; } }

    /// <summary>
    /// Casts the node from the base class to IDpiNode, so a module placed under a node of another
    /// type throws when this is read.
    /// </summary>
    public IDpiNode Node { get { return (IDpiNode)base.Node; } }

    public IDpiPort Port { get { return m_portInfo.Value.Item1; } }

    /// <summary>
    /// IsRealDevice is only the negation of IsVirtualDevice, so both read the same cached flag.
    /// </summary>
    public bool IsRealDevice { get { return !IsVirtualDevice; } }

    public bool IsVirtualDevice { get { return m_portInfo.Value.Item2; } }

    public byte PortNumber { get { return m_portInfo.Value.Item1.Number; } }

    private Lazy<Tuple<IDpiPort, bool>> m_portInfo; // So Port, PortNumber, and IsVirtualDevice can all avoid polling each other.
    protected override void MovedInNodeTree()
    {
      base.MovedInNodeTree();
      // The factory runs on first access, not here, so Node.GetPort is called only once the module
      // has been placed. Item1 is the port and Item2 is the flag that IsVirtualDevice returns.
      // Each call replaces the Lazy, so after a move the next read asks the node again.
      m_portInfo = new Lazy<Tuple<IDpiPort, bool>>(() =>
      {
        bool virtualModule;
        Tuple<IDpiPort, bool> ret = new Tuple<IDpiPort, bool>(Node.GetPort(this, out virtualModule), !virtualModule);
        Guard.ArgumentNotNull(ret, "ret");
        return ret;
      });
    }
  }
}
