using System.Drawing;

namespace ZalveLia.Acf.Core.Graphical
{
    /// <summary>
    /// Acf the rectangle.
    /// </summary>
    public abstract class AcfRectangle : AcfElement, IAcfRectangle
    {
        #region Methods

        /// <summary>
        /// Gets the rectangle core.
        /// </summary>
        /// <returns></returns>
        protected abstract Rectangle GetRectCore();

        /// <summary>
        /// Sets the rectangle core.
        /// </summary>
        /// <param name="rect">The rect.</param>
        protected abstract void SetRectCore(Rectangle rect);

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
            // A null argument is never equal; this check must come first because the hash
            // comparison below calls a method on obj.
            if (null == obj)
            {
                return false;
            }

            // Cheap pre-filter: rectangles with different hash codes cannot hold the same Rect, so
            // the locked comparison is skipped.
            if (obj.GetHashCode() != GetHashCode())
            {
                return false;
            }

            // Any object that is not an IAcfRectangle becomes null here, and Equals(IAcfRectangle)
            // returns false for null.
            return Equals(obj as IAcfRectangle);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // The hash code follows the current Rect, so an instance whose Rect changes while
            // stored in a hash table cannot be found again.
            return Rect.GetHashCode();
        }

        #endregion

        #region IAcfRectangle Members

        /// <summary>
        /// Gets or sets the position of this rectangle.
        /// </summary>
        /// <value>
        /// The rect.
        /// </value>
        public Rectangle Rect
        {
            get
            {
                // The lock makes the read consistent with setters that go through SyncRoot.
                lock (SyncRoot)
                {
                    return GetRectCore();
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    SetRectCore(value);
                }
            }
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(IAcfRectangle other)
        {
            lock (SyncRoot)
            {
                // Two rectangles are equal when their Rect values match, whatever their concrete
                // types.
                return ((null == other) ? false : other.Rect == GetRectCore());
            }
        }

        /// <summary>
        /// Compares the current instance with another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns>
        /// A 32-bit signed integer that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This object is less than the other parameter.Zero This object is equal to other. Greater than zero This object is greater than other.
        /// </returns>
        public int CompareTo(IAcfRectangle other)
        {
            lock (SyncRoot)
            {
                if (null == other)
                {
                    // A non-null rectangle sorts after null.
                    return 1;
                }

                Rectangle rect = GetRectCore();
                // Ordering is by Y, then X, then Width, then Height. The result is a raw
                // difference: for example, Y values of 10 and 4 return 6. Very large coordinates
                // can overflow and flip the sign.
                int delta = rect.Y - other.Rect.Y;

                if (0 != delta)
                {
                    return delta;
                }

                delta = rect.X - other.Rect.X;

                if (0 != delta)
                {
                    return delta;
                }

                delta = rect.Width - other.Rect.Width;

                if (0 != delta)
                {
                    return delta;
                }

                delta = rect.Height - other.Rect.Height;

                return delta;
            }
        }

        #endregion

        #region IAcfPoint Members

        /// <summary>
        /// Pts
        /// </summary>
        /// <value>The pt.</value>
        public Point Pt
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetRectCore().Location;
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    // Moving the point keeps the current size; only the location changes.
                    Size sz = GetRectCore().Size;

                    SetRectCore(new Rectangle(value, sz));
                }
            }
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(IAcfPoint other)
        {
            lock (SyncRoot)
            {
                // Only the location is compared, so two rectangles of different size but with the
                // same corner are equal as points.
                return ((null == other) ? false : other.Pt == GetRectCore().Location);
            }
        }

        /// <summary>
        /// Compares the current instance with another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns>
        /// A 32-bit signed integer that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This object is less than the other parameter.Zero This object is equal to other. Greater than zero This object is greater than other.
        /// </returns>
        public int CompareTo(IAcfPoint other)
        {
            lock (SyncRoot)
            {
                if (null == other)
                {
                    return 1;
                }

                Point thisPt = GetRectCore().Location;
                Point otherPt = other.Pt;
                // Ordering is by Y, then X, with raw differences, the same as AcfPoint.CompareTo.
                int delta = thisPt.Y - otherPt.Y;

                if (0 != delta)
                {
                    return delta;
                }

                delta = thisPt.X - otherPt.X;

                return delta;
            }
        }

        #endregion
    }
}
