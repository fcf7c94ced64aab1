using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI
{
  /// <summary>
  /// Small readers that turn DPI option flags and difference levels into yes/no answers.
  /// </summary>
  public static class DpiInterpreter
  {
    /// <summary>
    /// Whether or not this "difference" type allows the devices to jump into the specified revision directly, instead of sequentially.
    /// </summary>
    public static bool IsCompatible(this DpiPortDifference diff)
    {
      // Relies on the enum order: every difference up to and including hardware compatibility,
      // revision and firmware allows a direct jump.
      return diff <= DpiPortDifference.Revision;
    }

    /// <summary>
    /// Whether or not the supported options say we're in boot mode.
    /// </summary>
    public static bool IsInBootMode(this DpiProductSupportOptions options)
    {
      return options.HasFlag(DpiProductSupportOptions.DeviceInBootMode);
    }

    /// <summary>
    /// Whether or not seven-segment-style user strings are ASCII or Unicode.
    /// </summary>
    public static bool IsUnicode(this DpiProductExtendedSupportOptions options)
    {
      return options.HasFlag(DpiProductExtendedSupportOptions.InternationalStrings);
    }

    /// <summary>
    /// Whether or not the device allows parameter-based password access.
    /// </summary>
    public static bool IsParamPasswordSupported(this DpiProductSupportOptions options)
    {
      // Peripherals never support parameter passwords, and a device with a password object uses
      // that object instead; every other device supports them.
      if (options.HasFlag(DpiProductSupportOptions.DeviceIsPeripheral))
      {
        return false;
      }
      if (options.HasFlag(DpiProductSupportOptions.PasswordObj))
      {
        return false;
      }
      return true;
    }
  }
}
