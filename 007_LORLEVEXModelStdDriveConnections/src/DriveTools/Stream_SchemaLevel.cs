/*
 * Property bag for one schema level of a device: its definition, the device, configuration,
 * customization and per-instance texts, the product and extended support bits, the port list, the
 * access level names keyed by number, a driver code and auxiliary support bits.
 */
using LORLEVEX.Model.DPI;
using System.Collections.Generic;
namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
  public class Stream_SchemaLevel
  {
    public SDeviceDefinition DeviceDefinition { get; set; }

    public string DeviceText { get; set; }

    public string DeviceConfigText { get; set; }

    public string DeviceCustomizationText { get; set; }

    public List<string> InstanceText { get; set; }

    public DpiProductSupportOptions ProductSupportBits { get; set; }

    public List<byte> PortList { get; set; }

    public DpiProductExtendedSupportOptions ExtendedSupportBits { get; set; }

    public SortedDictionary<int, string> AccessLevels { get; set; }

    public int SI_DriverCode { get; set; }

    public uint AuxSupportBits { get; set; }
  }
}
