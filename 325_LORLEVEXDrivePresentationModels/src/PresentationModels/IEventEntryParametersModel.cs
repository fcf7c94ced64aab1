using System.Collections.ObjectModel;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// The IEventEntryParametersModel.
    /// </summary>
    public interface IEventEntryParametersModel : IEventEntryModel
    {
        /// <summary>
        /// Gets the ParameterStatusEventModels.
        /// </summary>
        ObservableCollection<IParameterStatusEventModel> ParameterStatusEventModels { get; }
    }
}
