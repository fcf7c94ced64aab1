using System;
using System.Drawing;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.Core.Graphical
{
    /// <summary>
    /// Acf Point.
    /// </summary>
    public class AcfPoint : AcfElement, IAcfPoint
    {
        #region Public Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="AcfPoint"/> class.
        /// </summary>
        public AcfPoint()
            : this(Point.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AcfPoint"/> class.
        /// </summary>
        /// <param name="pt">The pt.</param>
        public AcfPoint(Point pt)
        {
            _pt = pt;
        }

        #endregion

        #region Protected and Private members

        /// <summary>
        /// Points.
        /// </summary>
        private Point _pt;

        /// <summary>
        /// Gets the pt.
        /// </summary>
        /// <returns></returns>
        protected virtual Point GetPt()
        {
            // Virtual so that subclasses can take the point from another source. Comparisons and
            // SetPt go through this method.
            return _pt;
        }

        /// <summary>
        /// Sets the point.
        /// </summary>
        /// <param name="pt">The pt.</param>
        private void SetPt(Point pt)
        {
            // If the EditPoint feature is not granted, the set is silently ignored and no
            // notification is raised.
            if (!DemandFeature("SetPt", AcfGraphicalFeatures.EditPoint, AcfFeatureArgs.Empty))
            {
                return;
            }
            
            // Setting the same point again changes nothing and raises no notification.
            if (pt == GetPt())
            {
                return;
            }

            SetPtCore(pt);

            // The notification is only queued here. It is sent by NotifyPropertiesChanged in the
            // Pt setter.
            DeferPropertyChanged("point");
        }

        /// <summary>
        /// Sets the pt core.
        /// </summary>
        /// <param name="pt">The pt.</param>
        protected virtual void SetPtCore(Point pt)
        {
            _pt = pt;
        }

        #endregion

        #region IAcfPoint Members

        /// <summary>
        /// Gets or sets the pt.
        /// </summary>
        /// <value>The pt.</value>
        public Point Pt
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetPt();
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    SetPt(value);
                }
                // Deferred notifications are flushed outside the lock, so handlers do not run
                // while SyncRoot is held.
                NotifyPropertiesChanged();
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
                return ((null == other) ? false : other.Pt == GetPt());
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

                Point thisPt = GetPt();
                // Ordering is by Y, then X, using raw differences. For example, (5,2) against
                // (1,7) gives 2 - 7 = -5.
                int delta = thisPt.Y - other.Pt.Y;

                if (0 != delta)
                {
                    return delta;
                }

                delta = thisPt.X - other.Pt.X;

                return delta;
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
            // The hash is read from the field rather than through GetPt, so a subclass that
            // overrides GetPt can end up with hash codes that disagree with Equals.
            return _pt.GetHashCode();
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
            if (obj is IAcfPoint)
            {
                return Equals((IAcfPoint)obj);
            }

            return base.Equals(obj);
        }   
        #endregion
    }
}
