using System.Windows.Input;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.PresentationModels.ViewModels;

namespace LORLEVEX.WpfViews
{
    /// <summary>
    /// Safety connection values shown as text, plus a reset command.
    /// </summary>
    public interface ISafetyConnectionViewModel
    {
        /// <summary>
        /// Set to the safety reset view model instance
        /// </summary>
        /// <revision date="9/13/2014">Initial Release</revision>
        ICommand ResetCommand { get; }

        /// <summary>
        /// Both limits are given as display strings.
        /// </summary>
        string ReactionLimit { get; }

        string MaxNetworkDelay { get; }

        /// <summary>
        /// Called to make the view read its values again.
        /// </summary>
        void UpdateView();
    }
}
