/*
 * Contract for editing a name: the text, an optional maximum length, a flag to turn spaces into
 * underscores, and an enabled flag.
 */
using System;

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Utilities.EventAggregator;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface INameViewModel : IDataComponentViewModel
    {
        String NameText { get; set; }

        Int32? NameMaxLength { get; set; }

        Boolean ShouldChangeSpacesToUnderscores { get; set; }

        Boolean IsNameEnabled { get; }
    }
}
