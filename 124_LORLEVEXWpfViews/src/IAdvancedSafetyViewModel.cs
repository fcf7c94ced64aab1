/*
 * Exposes the collection of user controls that serve as connection views for advanced safety
 * settings.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.WpfViews
{
    public interface IAdvancedSafetyViewModel
    {
        ICollection<UserControl> ConnectionsViews
        {
            get;
        }
    }
}
