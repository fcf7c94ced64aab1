/*
 * Contract for picking a revision as separate major and minor numbers, each from its own read-only
 * option list with its own enabled flag. It also exposes display text, a flag for showing more
 * options, and a RevisionChanged event.
 */
using System;
using System.Collections.Generic;

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Utilities.EventAggregator;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IRevisionViewModel : IDataComponentViewModel
    {
        /// <summary>
        /// The text to display for the currently selected revision format.
        /// </summary>
        String RevisionDisplay { get; }

        Int32 SelectedMajor { get; set; }

        Int32 SelectedMinor { get; set; }

        Boolean IsSelectedMajorEnabled { get; }

        Boolean IsSelectedMinorEnabled { get; }

        IReadOnlyCollection<Int32> MajorOptions { get; }

        IReadOnlyCollection<Int32> MinorOptions { get; }

        Boolean IsNeedsMoreOptionsExtendedShown { get; }

        event EventHandler<EventArgs> RevisionChanged;
    }
}
