using LORLEVEX.Model.Core;
namespace LORLEVEX.ParameterComponents.DeviceObjects.PortInfo
{
    /// <summary>
    /// This is the PortInfo for Module Specific Ports
    /// </summary>
    public class DsiPortInfo
    {
        /// <summary>
        /// Gets or sets the port number
        /// </summary>
        public byte? PortNumber { get; set; }

        /// <summary>
        /// Gets or sets the Module
        /// </summary>
        public IModule Module { get; set; }
    }
}
