using LORLEVEX.Model.DPI;
namespace LORLEVEX.ParameterComponents.DeviceObjects.PortInfo
{
    /// <summary>
    /// This is the PortInfo for DPIs
    /// </summary>
    public class DpiPortInfo
    {
        /// <summary>
        /// Gets or sets the DPI Port
        /// </summary>
        public IDpiPort DpiPort { get; set; }
    }
}
