/*
 * Describes one installed product by its enum value, product and upgrade codes, name, version and
 * device type, all settable. ProjectUniqueName is worked out from Product each time it is read. It
 * maps five products to fixed project names and every other value to an empty string.
 */
using System;

namespace SELDALOR.CatalogService
{
  public class InstalledProduct
  {
    public CCWProductEnum Product { get; set; }
    
    public Guid ProductCode { get; set; }
    
    public Guid UpgradeCode { get; set; }

    public string ProductName { get; set; }

    public Version Version { get; set; }

    public string DeviceType { get; set; }

    public string ProjectUniqueName
    {
      get
      {
        return GetProjectUniqueName();
      }
    }

    /// <summary>
    /// Values are checked in turn by enum equality. For example, Safety yields "440C_CR30", while
    /// Kinetix_5700, or any number outside the enum, falls through to string.Empty.
    /// </summary>
    private string GetProjectUniqueName()
    {
      if (this.Product.Equals(CCWProductEnum.Controller))
        return ControllerProjectUniqueName;
      if (this.Product.Equals(CCWProductEnum.GraphicTerminal))
        return GraphicTerminalProjectUniqueName;
      if (this.Product.Equals(CCWProductEnum.Safety))
        return SafetyProjectUniqueName;
      if (this.Product.Equals(CCWProductEnum.Drives))
        return DrivesProjectUniqueName;
      if (this.Product.Equals(CCWProductEnum.LightCurtain))
        return LightCurtainProjectUniqueName;

      return string.Empty;
    }

    private const string ControllerProjectUniqueName = @"Controller";
    private const string GraphicTerminalProjectUniqueName = @"PVc Project";
    private const string SafetyProjectUniqueName = @"440C_CR30";
    private const string DrivesProjectUniqueName = @"UDCProject";
    private const string LightCurtainProjectUniqueName = @"Light Curtain";
  }
}
