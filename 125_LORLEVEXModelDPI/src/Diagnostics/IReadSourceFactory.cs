/*
 * Creates diagnostics sources: a reader for the full online read and a DpiParameterData writer for
 * an internal parameter value.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;

namespace LORLEVEX.Model.DPI.Diagnostics
{
  /// <summary>
  /// Consumer interface
  /// </summary>
  public interface IReadSourceFactory
  {
    IReadable GetOnlineFullReader(IDpiDiagnosticOnlineReadFull owner);

    IWritable<DpiParameterData> GetValueWriter(IDpiBasicParameterInternalValue owner);
  }
}
