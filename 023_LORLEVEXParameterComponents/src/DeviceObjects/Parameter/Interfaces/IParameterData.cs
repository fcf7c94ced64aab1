/*
 * Sets out the data of one parameter: its current and device-internal values as ParameterCell,
 * text forms of units, default, min and max, and its name and link. It also exposes validity and
 * dirty flags, with Refresh methods and ClearDirtyState, and raises change notifications through
 * INotifyPropertyChanged.
 */
using System.ComponentModel;
using LORLEVEX.Utilities;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces
{
    public interface IParameterData : INotifyPropertyChanged
    {
        /// <summary>
        /// The IParameters collection this entry belongs to.
        /// </summary>
        IParameters ParameterList { get; }

        bool IsValid { get; }

        void RefreshIsValid();

        bool IsDirty { get; }

        void RefreshIsDirty();

        void ClearDirtyState();

        /// <summary>
        /// The current parameter value
        /// </summary>
        ParameterCell Value { get; }

        string Units { get; }

        string Default { get; }

        string Min { get; }

        string Max { get; }

        /// <summary>
        /// The parameter's current data internal to the device
        /// </summary>
        ParameterCell InternalValue { get; }

        string Name { get; }

        ParameterCell Link { get; }

        string ParameterIsReadOnlyReason { get; }
    }
}
