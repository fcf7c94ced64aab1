namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Startup
{
    /// <summary>
    /// Encapsulates the details of the controller's startup settings
    /// </summary>
    public interface IStartupSettings
    {
    /// <summary>
    /// Gets or sets if the controller will start up automatically.
    /// </summary>
        bool RemoteRun { get; set; }

    /// <summary>
    /// Gets or sets if the controller will attempt to clear its faults upon start up.
    /// </summary>
        bool ClearFault { get; set; }
    }
}
