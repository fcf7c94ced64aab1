namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// Object used for display and storage of node values
    /// </summary>
    public class DataGridDisplayObject
    {
        /// <summary>
        /// The parameter value
        /// </summary>
        public string Header { get; }

        /// <summary>
        /// The project value
        /// </summary>
        public string ProjectText { get; }

        /// <summary>
        /// The configured value
        /// </summary>
        public string ConfiguredText { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridDisplayObject"/> class.
        /// </summary>
        /// <param name="header">The parameter value.</param>
        /// <param name="projectText">The project value.</param>
        /// <param name="configuredText">The hardware value.</param>
        public DataGridDisplayObject(string header, string projectText, string configuredText)
        {
            // All three texts are fixed at construction, so a changed value needs a new row
            // object.
            Header = header;
            // Rows are compared by the user through ProjectText against ConfiguredText; nothing
            // here checks that they differ.
            ProjectText = projectText;
            ConfiguredText = configuredText;
        }
    }
}
