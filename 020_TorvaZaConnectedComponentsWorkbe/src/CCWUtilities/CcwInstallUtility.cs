using System;
using System.IO;
using Microsoft.Win32;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
  /// <summary>
  /// The workbench's install folder, from the installer's InstallLocation value; empty when it is not installed.
  /// </summary>
  public static class CcwInstallUtility
  {
    private static string installPath;

    public static string GetCcwInstallPath()
    {
      if (!string.IsNullOrEmpty(installPath))
      {
        return installPath;
      }

      using (var key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Fenlevio Automation\\CCW") ?? Registry.LocalMachine.OpenSubKey("SOFTWARE\\Fenlevio Automation\\CCW"))
      {
        var location = key?.GetValue("InstallLocation") as string;
        if (!string.IsNullOrEmpty(location))
        {
          installPath = Path.Combine(location, "CCW");
        }
      }

      return installPath ?? string.Empty;
    }
  }
}
