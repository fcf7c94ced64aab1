using System;
using System.Windows;

namespace ZalveLia.MLConverter.Mapping
{
    /// <summary>
    /// RungForCoordinate can be converted to image that will be rendered.
    /// It automatically computes coordinates of its items, so it will look nice in a drawing.
    /// </summary>
    internal class RungForCoordinate : BranchForCoordinate
    {
        #region private attributes

        private readonly Point _rungCoordXy;
        #endregion

        #region constructors

        /// <summary>
        /// The layout cursor starts at the origin no matter where the rung is. The rung coordinate
        /// is used only for the SOR element.
        /// </summary>
        public RungForCoordinate(Point rungCoordXY)
            : base(new Point(0, 0))
        {
            _rungCoordXy = rungCoordXY;
        }
        #endregion

        #region public methods

        /// <summary>
        /// The base Add runs first so the cursor and branch size advance normally. Only then is the
        /// SOR moved to the rung coordinate, so the elements after it are unaffected.
        /// </summary>
        public override void Add(LdElementForCoordinate ldElement)
        {
            base.Add(ldElement);

            // SOR is placed at the rung coordinate.
            if ("SOR".Equals(ldElement.Name, StringComparison.InvariantCultureIgnoreCase))
            {
                ldElement.CoordXY = _rungCoordXy;
            }
        }
        #endregion
    }
}
