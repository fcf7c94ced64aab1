using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities.EventAggregator;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    /// <summary>
    ///     Connection Page ViewModel Interface
    /// </summary>
    /// <remarks>
    ///     Requirement Pdf Ux
    /// </remarks>
    public interface IConnectionPageLayoutViewModel : IDataPageLayoutViewModel, IPageLayoutViewModel,IDirtyState
    {
        /// <summary>
        ///     Gets the edit command.
        /// </summary>
        /// <value>
        ///     The edit command.
        /// </value>
        /// <remarks>
        ///     Requirement Pdf Ux
        /// </remarks>
        ICommand EditCommand { get; }

        /// <summary>
        ///     Gets the inhibit module check box.
        /// </summary>
        /// <remarks>
        ///     Requirement Pdf Ux
        /// </remarks>
        UserControl InhibitModuleCheckBox { get; } 

        /// <summary>
        ///     Gets the major fault check box.
        /// </summary>
        /// <remarks>
        ///     Requirement Pdf Ux
        /// </remarks>
        UserControl MajorFaultCheckBox { get; }

        /// <summary>
        ///     Gets the unicast check box.
        /// </summary>
        /// <remarks>
        ///     Requirement Pdf Ux
        /// </remarks>
        UserControl UnicastCheckBox { get; }

        /// <summary>
        ///     Gets the control net check box.
        /// </summary>
        /// <remarks>
        ///     Requirement Pdf Ux
        /// </remarks>
        UserControl ControlNetCheckBox { get; }

        /// <summary>
        ///     Gets the connection views.
        /// </summary>
        /// <value>
        ///     The connection views.
        /// </value>
        /// <remarks>
        ///     Requirement Pdf Ux
        /// </remarks>
        ICollection<object> ConnectionViews { get; }

        /// <summary>
        ///     Gets the module fault text block.
        /// </summary>
        /// <value>
        ///     The module fault text block.
        /// </value>
        /// <remarks>
        ///     Requirement Pdf Ux
        /// </remarks>
        string ModuleFaultText { get; }
    }
}
