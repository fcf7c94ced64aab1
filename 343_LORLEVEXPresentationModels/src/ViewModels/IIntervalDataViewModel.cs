/*
 * Contract for editing an optional numeric interval, exposing minimum and maximum interval and
 * precision values and a settable HasValidationErrors flag.
 */
using System;
using System.ComponentModel;

using LORLEVEX.Utilities;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IIntervalDataViewModel : IDataComponentViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Nullable, so an empty entry is distinct from zero.
        /// </summary>
        Double? Interval { get; set; }

        Double MaxInterval { get; }

        Double MinInterval { get; }

        UInt16 MinimumPrecision { get; }

        UInt16 MaximumPrecision { get; }

        Boolean HasValidationErrors { get; set; }
    }
}
