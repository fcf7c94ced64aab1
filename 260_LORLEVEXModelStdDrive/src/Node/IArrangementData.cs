namespace LORLEVEX.Model.StdDrive.Node
{
    /// <summary>
    /// Attaches a FullPortArrangement to data for when testing new peripherals
    /// in ConfigureUI's PortGeometry or PortAssignment pages.
    /// </summary>
    public interface IArrangementData
    {
        /// <summary>
        /// Gets or sets the recently tested arrangement from the ConfigureUI test suites
        /// for a device to ConfigureUI.Support.
        /// </summary>
        FullPortArrangement Arrangement { get; set; }
    }
}
