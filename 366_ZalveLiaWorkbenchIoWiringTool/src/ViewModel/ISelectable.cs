namespace ZalveLia.Workbench.IoWiringTool.ViewModel
{
    /// <summary>
    /// Interface to implement to allow multi selection on collection of the implementing viewmodel.
    /// For example on a list of devices.
    /// </summary>
    public interface ISelectable
    {
        /// <summary>
        /// Gets or sets a value determining if the view model is selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        bool IsSelected { get; set; }

        /// <summary>
        /// Gets a string that displays a unique identifier of the viewmodel.
        /// Used when a search by name is needed on a collection of selectable viewmodel.
        /// </summary>
        /// <value>
        /// The name of a unique identifier of the viewmodel in the instance.
        /// </value>
        string UniqueName { get; }
    }
}
