using System;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using System.Diagnostics;

namespace LORLEVEX.Model.DPI
{
  /// <summary>
  /// A port is a view over its ModuleSet: the set's index is the port number, and sub-elements 0
  /// and 1 hold the real and virtual module.
  /// </summary>
  [DebuggerDisplay("{Number}: {BasicId}")]
  internal class DpiPort : IDpiPort
  {
    // These indices are used to access collections of this port's real and virtual module.
    internal const int s_RealPortIndex = 0; // Can be used to access real port in a ModuleSet or a list or any other collection of real Modules, if the module has been cast appropriately. May be located at different indices in different collections.
    internal const int s_VirtualPortIndex = 1; // Can be used to access virtual port in a ModuleSet or a list or any other collection of virtual Modules, if the module has been cast appropriately. May be located at different indices in different collections.

    internal ModuleSet ModuleSet { get; private set; } // The set of Modules in this port.

    public IDpiNode Node { get { return (IDpiNode)ModuleSet.Node; } }
    public byte Number { get { return (byte)ModuleSet.Index; } }

    /// <summary>
    /// Both slots may be empty; a missing or non-DPI sub-element gives null.
    /// </summary>
    public IDpiModule Real { get { SubElement sub; ModuleSet.SubElements.TryGetValue(s_RealPortIndex, out sub); return sub as IDpiModule; } }
    public IDpiModule Virtual { get { SubElement sub; ModuleSet.SubElements.TryGetValue(s_VirtualPortIndex, out sub); return sub as IDpiModule; } }
    /// <summary>
    /// Prefers the real module; BasicId dereferences it, so it needs at least one module in the
    /// port.
    /// </summary>
    public IDpiModule DefaultModule { get { return Real ?? Virtual; } }

    public bool IsDual { get { return Real.IsNotNull() && Virtual.IsNotNull(); } }
    /// <summary>
    /// A port with no modules counts as pure virtual and pure real at once.
    /// </summary>
    public bool IsPureVirtual { get { return Real.IsNull(); } }
    public bool IsPureReal { get { return Virtual.IsNull(); } }

    /// <summary>
    /// The basic (lowest-level) ID of this port (either its real or virtual ID).
    /// </summary>
    public DpiId BasicId { get { return DefaultModule.ModuleId.AsDpiId(); } }
    public DpiId RealId { get { return Real.IsNotNull() ? Real.ModuleId : null; } }
    /// <summary>
    /// The virtual module's ID is cast to a subclass ID, as is the one HostId reads.
    /// </summary>
    public DpiSiId VirtualId { get { return Virtual.IsNotNull() ? (DpiSiId)Virtual.ModuleId : null; } }

    public DpiId HostId { get { return Virtual.IsNotNull() ? ((DpiSiId)Virtual.ModuleId).HostId : null; } }

    public DpiPort(ModuleSet moduleSet)
    {
      ModuleSet = moduleSet;
    }

    /// <summary>
    /// Two ports are equal when they wrap the same ModuleSet, so separate wrapper objects for one
    /// port compare equal.
    /// </summary>
    public override bool Equals(object obj)
    {
      DpiPort other = obj as DpiPort;
      if(other.IsNull())
      {
        return false;
      }
      return ModuleSet.Equals(other.ModuleSet);
    }

    public override int GetHashCode()
    {
      return ModuleSet.GetHashCode();
    }
  }
}
