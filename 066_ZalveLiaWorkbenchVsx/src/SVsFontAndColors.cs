using System.Runtime.InteropServices;

namespace ZalveLia.Workbench.Vsx
{
  /// <summary>
  /// The service type of the online font and colour defaults: the shell asks for it by the GUID
  /// that the FontAndColors\Online key names as its "Package" (WorkBenchPackageRegistration).
  /// </summary>
  [Guid ("84DB2435-9881-4233-967E-55F046FE0632")]
  public interface SVsFontAndColors
  {
  }
}
