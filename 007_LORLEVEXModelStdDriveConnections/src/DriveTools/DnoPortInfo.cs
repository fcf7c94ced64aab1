namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
    /// <summary>
    /// Class to encapasulate the DNO port data that is extracted from the Drive's Device Definition Block.
    /// </summary>
    internal class DnoPortInfo : DdbPortInfo
    {
        /// <summary>
        /// Gets or sets the user project data.
        /// </summary>
        public Stream_UserProjectData UserProjectData { get; set; }
    }
}
