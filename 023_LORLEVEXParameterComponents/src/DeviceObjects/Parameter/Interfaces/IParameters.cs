using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using LORLEVEX.Utilities;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces
{
    /// <summary>
    /// The parameter list behind a device view, with its visible range, filtering, default display
    /// and default resets.
    /// </summary>
    public interface IParameters : INotifyPropertyChanged
    {
        /// <summary>
        /// Do not use this anywhere except where you absolutely must, like implementing IParameterService.
        /// Instead use the most specific collection available: Range<int> Data, Parameters Data, CoilParameters Data, etc.
        /// </summary>
        IReadOnlyList<object> ParameterData { get; }

        #region Bindable properties, see control code and XAML for more information

        /// <summary>
        /// data to be bound to the UI
        /// </summary>
        Range<int> VisibleParameters { get; set; }
        /// <summary>
        /// Exposed as object so the view can bind whichever selector the list supplies.
        /// </summary>
        object ListSelector { get; }

        bool ShowDefault { get; set; }
        ICommand ShowNonDefaultParameters { get; set; }
        #endregion Bindable properties

        #region View interaction
        void UpdateSelectedGroupParameters();

        string Filter { get; }

        #endregion View interaction

        /// <summary>
        /// Applies one enable state to every parameter, for example while an operation is running.
        /// </summary>
        void UpdateParameterEnableValue(bool enable);

        bool OperationRunning { get; }

        bool HasEmptyItemCollection { get; }

        string EmptyItemCollectionText { get; }

        /// <summary>
        /// Identifies the modal scope the framework uses for dialogs raised by this list.
        /// </summary>
        System.Guid FrameworkModalScope { get; set; }

        /// <summary>
        /// provides port descriptions for all ports: Byte refers to the port number and string refers to the port description
        /// generally the 2. string in the dependent port description must be the 1. in the master port description, e.g. "(Master)"
        /// </summary>
        List<Tuple<byte, string>> PortDescriptions { get; }

        /// <summary>
        /// loads all default values
        /// if the port number
        ///     is a valid number: loads the default values only for the given port
        ///     -1: loads the default values for all ports
        ///     for all ports with already loaded parameters
        /// </summary>
        Task<Result> ResetToDefaults(int portNumber);
    }

}
