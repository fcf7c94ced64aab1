namespace ZalveLia.Workbench.Aam.Deployment {

    /// <summary>
    /// The device view that a device view window shows.
    /// </summary>
    public interface IWbDeviceView {

        /// <summary>
        /// Selects the view at path and hands it the parameters (a device view link's target).
        /// </summary>
        void NavigateTo(string path, params object[] parameters);
    }
}
