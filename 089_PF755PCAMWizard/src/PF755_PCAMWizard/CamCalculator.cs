/*
 * Returns fixed results: PositionFunction gives 0.0 for any input, and CalculatePointBuffer gives
 * a new empty list for any start, end and increment.
 */
using System.Collections.Generic;

using System.Drawing;
using RADrvWizardControls;

namespace PF755_PCAMWizard
{
    public class CamCalculator
    {
        
        public CamCalculator()
        {
        }

        public double PositionFunction(double x_val)
        {
            return 0.0;
        }

        public List<PointF> CalculatePointBuffer(double start, double end, double increment)
        {
            return new List<PointF>();
        }
    }
}
