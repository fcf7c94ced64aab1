namespace ZalveLia.Workbench.IoWiringTool.ViewModel
{
    /// <summary>
    /// View model interface of a component belonging to a device.
    /// </summary>
    public interface IDeviceNodeComponent
    {
        /// <summary>
        /// Gets an instance of the parent device.
        /// </summary>
        /// <value>
        /// Instance of the parent device.
        /// </value>
        IDeviceNodeViewModel ParentDevice { get; }
    }
}
