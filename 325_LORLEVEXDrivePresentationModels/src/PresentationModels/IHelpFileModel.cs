namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Represents a help file, containing an optional help topic.
    /// This is a cross-process data transfer object for the Remote UI.
    /// </summary>
    public interface IHelpFileModel
    {
        /// <summary>
        /// Gets the full path to the help file.
        /// </summary>
        string HelpFilePath { get; }

        /// <summary>
        /// Gets the optional (nullable) help topic id.
        /// </summary>
        int? HelpTopicID { get; set; }
    }
}
