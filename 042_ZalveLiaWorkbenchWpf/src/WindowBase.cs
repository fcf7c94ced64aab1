namespace ZalveLia.Workbench.Wpf
{
    using System.Windows.Controls;

    /// <summary>
    /// Base of the WPF content that a workbench tool window hosts (the converter's control).
    /// </summary>
    public class WindowBase : UserControl
    {
    }
}
