/*
 * Holds the point collection for one wire shape, settable by any caller.
 */
using System.Windows.Media;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    public class WireShapeViewModel : IWireShapeViewModel
    {
        public PointCollection Points { get; set; }
    }
}
