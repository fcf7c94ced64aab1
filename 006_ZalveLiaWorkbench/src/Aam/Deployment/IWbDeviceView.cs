namespace ZalveLia.Workbench.Aam.Deployment {

    /// <summary>
    /// The device view that a device view window shows.
    /// </summary>
    public interface IWbDeviceView {
    }
}
