/*
 * Routed event arguments that carry the safety function lane selected when the function group
 * selection changes; the constructor sets the lane once.
 */
using TORLELIX.SLE.Interfaces;
using System.Windows;

namespace TORLELIX.SLE.View
{
    public class FunctionGroupSelectionChangedEventArgs : RoutedEventArgs
    {
        public SafetyFunctionLane SelectedFunctionGroup { get; private set; }

        public FunctionGroupSelectionChangedEventArgs(RoutedEvent routedEvent, object source, SafetyFunctionLane selected)
            : base(routedEvent, source)
        {
            this.SelectedFunctionGroup = selected;
        }
    }
}
