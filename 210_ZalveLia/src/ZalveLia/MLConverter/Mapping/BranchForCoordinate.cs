/*
 * Lays out ladder elements left to right along one row: each added element is placed at the next
 * free coordinate, and the branch's own dimension grows to cover it.
 */
using System.Collections.Generic;
using System.Windows;

namespace ZalveLia.MLConverter.Mapping
{
    internal class BranchForCoordinate : LdElementForCoordinate
    {
        #region private attributes

        private readonly IList<LdElementForCoordinate> _ladderElements;

        #endregion

        #region constructors

        public BranchForCoordinate(Point startingCoordXy)
        {
            CoordXY = startingCoordXy;
            NextCoordXY = CoordXY;
            _ladderElements = new List<LdElementForCoordinate>();
        }

        #endregion

        #region public properties

        public Point NextCoordXY { get; set; } // Candidate coord XY for next element

        #endregion

        #region public methods

        public virtual void Add(LdElementForCoordinate ldElement)
        {
            _ladderElements.Add(ldElement);
            // Any coordinate the element already had is overwritten here.
            ldElement.CoordXY = NextCoordXY;
            NextCoordXY = new Point(NextCoordXY.X + ldElement.Dimension.X, NextCoordXY.Y);

            // Width adds up while height takes the tallest child. Example: starting at (0,0) with
            // dimension (0,0), adding (3,2) then (1,1) places them at (0,0) and (3,0), leaving
            // NextCoordXY at (4,0) and dimension (4,2).
            var dimensionY = System.Math.Max(Dimension.Y, ldElement.Dimension.Y);
            var dimensionX = Dimension.X + ldElement.Dimension.X;
            Dimension = new Point(dimensionX, dimensionY);
        }

        #endregion
    }
}
