namespace LORLEVEX.Model.StdDrive.Node
{
    /// <summary>
    /// Parameter for add port tasks.
    /// </summary>
    public class AddPortData : IArrangementData
    {
        /// <summary>
        /// Arrangement underway.
        /// </summary>
        public FullPortArrangement Arrangement { get; set; }

        /// <summary>
        /// Port number during arrangement.
        /// </summary>
        public byte PortNumber { get; set; }

        /// <summary>
        /// Desired name to arrange to.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Desired group to arrange to.
        /// </summary>
        public string GroupName { get; set; }
    }
}
