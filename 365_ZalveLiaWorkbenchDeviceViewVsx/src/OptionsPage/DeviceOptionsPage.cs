namespace ZalveLia.Workbench.DeviceView.Vsx.OptionsPage
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    using Microsoft.VisualStudio.Shell;

    /// <summary>
    /// Tools▸Options "DeviceView" page: whether opening a device view also shows the navigation
    /// tool window (read by EditorView when its frame is shown).
    /// </summary>
    [ComVisible(true)]
    [Guid(DeviceViewVsx.guidDeviceViewOptionsPageString)]
    public class DeviceOptionsPage : DialogPage
    {
        public DeviceOptionsPage()
        {
            ShowNavigationWindowOnDeviceView = true;
        }

        [DefaultValue(true)]
        public bool ShowNavigationWindowOnDeviceView { get; set; }
    }
}
