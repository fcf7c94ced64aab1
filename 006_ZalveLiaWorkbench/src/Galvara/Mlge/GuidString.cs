/*
 * Holds GUID text constants: one for a stencil manager and one each for the LD, FBD, PRT, HMI, ST
 * and SFC stencils.
 */
namespace ZalveLia.Workbench.Galvara.Mlge
{
  /// <summary>
  /// All GUID used by IEC programming languages (V5, V6, ...)
  /// </summary>
  public static class GuidString
  {
    /// <summary>
    /// Being const, each value is compiled into its callers, which must be rebuilt if it changes.
    /// </summary>
    public const string StencilManager = "3b22c77f-d1dd-45fe-9ded-cd608b00e9de";
    public const string LDStencil = "BEA742DD-1F5A-4963-B903-5F043821C635";
    public const string FBDStencil = "23F8F3AC-DE25-4828-9BD1-4D566F234D08";
    public const string PRTStencil = "1397473B-849A-47e6-BA0B-B334036150D0";
    public const string HMIStencil = "F5FBEB49-D2AB-4ce5-9DD3-6C4BED79B767";
    public const string STStencil = "60E56683-0C7B-42f2-AFEC-9BDC9D7EDBEE";
    public const string SFCStencil = "12112349-3562-4d0a-9952-CECEF23A0CD8";
  }
}
