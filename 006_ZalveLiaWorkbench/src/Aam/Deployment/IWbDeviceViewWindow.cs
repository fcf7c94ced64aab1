/*
 * A COM-visible window contract that exposes its IWbDeviceView.
 */
namespace ZalveLia.Workbench.Aam.Deployment {
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(true)]
    public interface IWbDeviceViewWindow {

        IWbDeviceView DeviceView { get; }
    }
}
