using System.Windows.Controls;
using System.Windows;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.View
{
    #region HighlightTargetChangedEventArgs

    /// <summary>
    /// Event arguments for the highlight target changed event.
    /// </summary>
    public class HighlightTargetChangedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// selectedLane is exposed as SelectedFunctionGroup.
        /// </summary>
        public HighlightTargetChangedEventArgs(RoutedEvent routedEvent, object source, SafetyFunctionLane selectedLane, int selectedIndex) :
            base(routedEvent, source)
        {
            SelectedFunctionGroup = selectedLane;
            Index = selectedIndex;
        }

        /// <summary>
        /// Gets the index of selected funtion instance within the function group
        /// </summary>
        public int Index { get; private set; }

        /// <summary>
        /// The lane that contains the highlighted instance at Index.
        /// </summary>
        public SafetyFunctionLane SelectedFunctionGroup { get; private set; }
    }

    #endregion
}
