using ZalveLia.MLConverter.CAMCCW;
using System.Windows;

namespace ZalveLia.MLConverter.Mapping
{
    /// <summary>
    /// Ladder element with a name, a coordinate and a dimension in the LD diagram.
    /// </summary>
    internal class LdElementForCoordinate : ILdElementForCoordinate
    {
        #region constructors

        /// <summary>
        /// Both points start at the origin, so an element counts as zero-sized at (0,0) until
        /// layout code assigns its coordinate and dimension.
        /// </summary>
        public LdElementForCoordinate()
        {
            CoordXY = default(Point);
            Dimension = default(Point);
        }

        #endregion

        #region public properties

        public string Name { get; set; }

        public Point CoordXY { get; set; }

        public Point Dimension { get; set; }

        #endregion
    }
}
