using System;

namespace ZalveLia.Acf.Core.Graphical
{
    /// <summary>
    /// Broken line.
    /// </summary>
    public class AcfBrokenLine : AcfElement, IAcfBrokenLine
    {
        /// <summary>
        /// Points.
        /// </summary>
        private IAcfCollection<IAcfPoint> _points;

        #region IAcfBrokenLine Members

        /// <summary>
        /// Gets the points for this object.
        /// </summary>
        /// <value>The points.</value>
        public IAcfCollection<IAcfPoint> Points
        {
            get
            {
                lock (SyncRoot)
                {
                    // The collection is created lazily on first access and reused after that.
                    return GetPoints();
                }
            }
        }
        #endregion

        #region IAcfBrokenLine Members

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(IAcfBrokenLine other)
        {
            lock (SyncRoot)
            {
                if (null == other)
                {
                    return false;
                }

                IAcfCollection<IAcfPoint> thisPoints = GetPoints();
                int cnt = thisPoints.Count;
                IAcfCollection<IAcfPoint> otherPoints = other.Points;

                // Lines with a different number of points are never equal.
                if (cnt != otherPoints.Count)
                {
                    return false;
                }

                // Points are compared by position in order, so the same points in reversed order
                // are not equal.
                for (int i=0; i < cnt; i++)
                {
                    if (!otherPoints[i].Equals(thisPoints[i]))
                    {
                        return false;
                    }
                }

                return true;
            }

        }

        #endregion

        #region Overides

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // The hash is the point count alone. Equal lines always have equal counts, so this is
            // consistent with Equals, but all lines with the same count collide.
            IAcfCollection<IAcfPoint> thisPoints = GetPoints();
            int cnt = thisPoints.Count;

            return cnt;
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns>
        /// true if <paramref name="obj"/> and this instance are the same type and represent the same value; otherwise, false.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            if (obj is IAcfBrokenLine)
            {
                return Equals((IAcfBrokenLine)obj);
            }

            // Objects that are not broken lines fall back to the base comparison.
            return base.Equals(obj);
        }

        #endregion

        #region Points

        /// <summary>
        /// Creates the points.
        /// </summary>
        /// <returns></returns>
        protected virtual IAcfCollection<IAcfPoint> CreatePoints()
        {
            return new AcfCollection<IAcfPoint>();
        }

        /// <summary>
        /// Initializes the points.
        /// </summary>
        /// <returns></returns>
        private IAcfCollection<IAcfPoint> InitializePoints()
        {
            _points = CreatePoints();
            // The new collection is registered as a child of this element before it is first
            // returned.
            PostInitializeChild(_points);
            return _points;
        }

        /// <summary>
        /// Gets the points.
        /// </summary>
        /// <returns></returns>
        private IAcfCollection<IAcfPoint> GetPoints()
        {
            return _points ?? InitializePoints();
        }

        #endregion

    }
}
