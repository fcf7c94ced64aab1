namespace LORLEVEX.WpfDriveViews.ViewModels
{
    using System.Collections.ObjectModel;
    using DrivePresentationModels.PresentationModels;
    using PresentationModels.ViewModels;

    /// <summary>
    /// Provides interface for cards put in the more details popup
    /// </summary>
    public interface IStatusEventMoreDetailsEventViewModel : IPropertyChangedViewModel, IComponentViewModel
    {
        /// <summary>
        /// Gets the code corresponding to the status event
        /// </summary>
        int Code { get; }

        /// <summary>
        /// Gets the description corresponding to the status event
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the number corresponding to the status event
        /// </summary>
        int Number { get; }

        /// <summary>
        /// Gets the status event type corresponding to the status event
        /// </summary>
        string StatusEventType { get; }

        /// <summary>
        /// Gets the time when the status event was received
        /// </summary>
        string Time { get; }

        /// <summary>
        /// Gets the parameter status events corresponding to the status event
        /// </summary>
        ObservableCollection<IParameterStatusEventModel> ParameterStatusEventModels { get; }

        /// <summary>
        /// Gets a value indicating whether the list of parameter status events should be displayed
        /// </summary>
        bool IsParameterListDisplayed { get;}

        /// <summary>
        /// Gets the dialog title string. Shown in a dialog popup.
        /// </summary>
        string DialogTitle { get; }
    }
}
