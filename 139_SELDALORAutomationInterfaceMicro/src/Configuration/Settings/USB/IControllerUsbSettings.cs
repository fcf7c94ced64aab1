namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.USB
{
    /// <summary>
    /// Encapsulates the USB settings details of a Micro800 device
    /// </summary>
    public interface IControllerUsbSettings
    {
        /// <summary>
        /// Gets or sets whether to enable the USB port on the  device.
        /// </summary>
        bool IsEnabled { get; set; } 
    }
}
