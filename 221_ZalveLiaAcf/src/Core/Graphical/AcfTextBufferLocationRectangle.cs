using System;
using System.Drawing;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Core.Graphical
{
    /// <summary>
    /// Acf Text Buffer Location Rectangle.
    /// </summary>
    public abstract class AcfTextBufferLocationRectangle : AcfRectangle
    {
        #region Protected Members

        /// <summary>
        /// Gets the rectangle core.
        /// </summary>
        /// <returns></returns>
        protected override Rectangle GetRectCore()
        {
            // X is the text column and Y is the text line. The size comes from SizeCore.
            return new Rectangle(Point, this.SizeCore);
        }

        /// <summary>
        /// Sets the rectangle core.
        /// </summary>
        /// <param name="rect">The rect.</param>
        protected override void SetRectCore(Rectangle rect)
        {
            // The location is stored in the text buffer through Point; the size is stored
            // separately through SizeCore.
            Point = rect.Location;
            SizeCore = rect.Size;
        }

        /// <summary>
        /// Gets or sets the size core.
        /// </summary>
        /// <value>The size core.</value>
        protected abstract Size SizeCore { get; set; }
        #endregion

        #region Private Members

        /// <summary>
        /// Text buffer location.
        /// </summary>
        private IAcfTextBufferLocationPart _location;

        /// <summary>
        /// Initializes the text buffer location.
        /// </summary>
        /// <returns></returns>
        private IAcfTextBufferLocationPart InitializeLocation()
        {
            // The location is taken from the parent. Without a suitable parent nothing is cached,
            // so the lookup is retried on every access.
            IAcfTextBufferLocationPartProvider source = Parent as IAcfTextBufferLocationPartProvider;
            if (null == source)
            {
                return null;
            }

            _location = source.TextBufferLocation;

            return _location;
        }

        /// <summary>
        /// Gets text buffer location.
        /// </summary>
        /// <value>The location.</value>
        private IAcfTextBufferLocationPart Location
        {
            get
            {
                return _location ?? InitializeLocation();
            }
        }

        /// <summary>
        /// Point
        /// </summary>
        /// <value>The point.</value>
        private Point Point
        {
            get
            {
                IAcfTextBufferLocationPart location = Location;

                if (null == location)
                {
                    // When there is no location, the point reads as the origin.
                    return Point.Empty;
                }

                return new Point(location.TextBufferColumn, location.TextBufferLine);
            }

            set
            {
                IAcfTextBufferLocationPart location = Location;

                // When there is no location, writes to the point are dropped.
                if (null != location)
                {
                    location.TextBufferColumn = value.X;
                    location.TextBufferLine = value.Y;
                }
            }
        }

        #endregion
    }
}
