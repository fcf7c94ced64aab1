namespace ZalveLia.Workbench.WpfUtilities
{
    using System.Windows.Forms.Integration;

    /// <summary>
    /// Hosts a workbench WPF control in a Windows Forms window pane (the device-view editor's).
    /// </summary>
    public class WbElementHost : ElementHost
    {
    }
}
