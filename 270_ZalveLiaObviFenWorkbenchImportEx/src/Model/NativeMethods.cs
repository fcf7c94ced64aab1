/*
 * Exposes the user32 DisableProcessWindowsGhosting call, which stops Windows from replacing this
 * process's unresponsive windows with ghost frames.
 */
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace ZalveLia.ObviFen.Workbench.ImportExport.GUI.Model
{
  public static class NativeMethods
  {
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible")]
    [DllImport("user32.dll", SetLastError = true)]
    public static extern void DisableProcessWindowsGhosting();
  }
}
