/*
 * Builds the point lists for connection lines and adds a variant that cannot be selected and shows
 * no context menu. When a line starts left of where it ends, it is routed as a six-point detour
 * above the start. Every other case is routed by the base class.
 */
namespace TORLELIX.SLE.ViewModel
{
    using System.Collections.Generic;

    public class ConnectLineVmV9 : ConnectLineVM
    {
        public ConnectLineVmV9(InputPinVM input, OutputPinVM output, float tunningPercent, VMBase parent) : base(input, output, tunningPercent, parent)
        {
        }

        /// <summary>
        /// Half of this length becomes the horizontal stub at each end of the detour.
        /// </summary>
        protected override double MinBranchLength
        {
            get
            {
                return 15;
            } 
        }

        protected override List<ConnectLinePointVM> GetPointsFromStartToEnd(double startX, double startY, double endX, double endY, float tunningPercent)
        {
            List<ConnectLinePointVM> pointsList = new List<ConnectLinePointVM>();

            // Trace with deltaX 7.5, start (100,200) and end (300,250): (100,200), (92.5,200),
            // (92.5,155), (307.5,155), (307.5,250), (300,250). The V9 editor relies on this
            // six-point shape and takes the fifth point as the branch point.
            if (startX < endX)
            {
                double deltaX = this.MinBranchLength / 2;

                pointsList.Add(new ConnectLinePointVM(startX, startY, this)); //1
                pointsList.Add(new ConnectLinePointVM(startX - deltaX, startY, this)); //2
                pointsList.Add(new ConnectLinePointVM(startX - deltaX, startY - 45, this));
                pointsList.Add(new ConnectLinePointVM(endX + deltaX, startY - 45, this));
                pointsList.Add(new ConnectLinePointVM(endX + deltaX, endY, this));
                pointsList.Add(new ConnectLinePointVM(endX, endY, this));

                return pointsList;
            }

            return base.GetPointsFromStartToEnd(startX, startY, endX, endY, tunningPercent);
        }
    }

    /// <summary>
    /// This connect line cannot be selected
    /// </summary>
    public class UnselectableConnectLineVmV9 : ConnectLineVmV9
    {
        #region Constructors and Destructor
        public UnselectableConnectLineVmV9(InputPinVM input, OutputPinVM output, float tunningPercent, VMBase parent) : base(input, output, tunningPercent, parent)
        {
            // Besides being unselectable, this line also hides its context menu.
            this.DisplayContextMenu = false;
        }
        #endregion

        #region Properties
        public override bool Selectable
        {
            get
            {
                return false;
            }
        }
        #endregion
    }    
}
