using System;

namespace LORLEVEX.Utilities.EventAggregator
{
    public class SaveToPresentationModelArgs : ScopedEventArgsBase
    {
        /// <summary>
        /// All three flags default to false; a receiver acts only on the ones a sender sets.
        /// </summary>
        public SaveToPresentationModelArgs(Guid scopeIdentifier) : base(scopeIdentifier) { }
        /// <summary>
        ///     Indicates if the Device definition can be saved.
        /// </summary>
        public bool HasDeviceDefinitionSaved { get; set; }

        /// <summary>
        ///     True to indicate if the data in box controls should be saved in repository objects
        /// </summary>
        public bool DoSaveRepositoryToSourceObjects { get; set; }

        /// <summary>
        ///     True to indicate if the data in the repository objects should be saved in the box controls
        /// </summary>
        public bool DoSaveViewModelsToRepositoryObjects { get; set; }
    }
}
