/*
 * Holds one mutable X/Y coordinate of a connection line's route, tied to a parent view model.
 */
namespace TORLELIX.SLE.ViewModel
{
    public class ConnectLinePointVM : VMBase
    {
        public ConnectLinePointVM(double x, double y, VMBase parent) : base(parent)
        {
            XPos = x;
            YPos = y;
        }

        public double XPos { get; set; }

        public double YPos { get; set; }

    }
}
