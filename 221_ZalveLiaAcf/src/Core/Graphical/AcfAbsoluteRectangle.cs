using System.Drawing;

namespace ZalveLia.Acf.Core.Graphical
{
    /// <summary>
    /// Represent Absolute type of rectangle.
    /// </summary>
    public class AcfAbsoluteRectangle : AcfRectangle
    {
        #region Public Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="AcfAbsoluteRectangle"/> class.
        /// </summary>
        public AcfAbsoluteRectangle() : base()
        {
            // A new rectangle starts at the origin with zero size.
            this._rect = Rectangle.Empty;
        }

        #endregion

        #region Private members

        private Rectangle _rect;

        #endregion

        #region Override AcfRectangle Methods

        /// <summary>
        /// Gets the rectangle core.
        /// </summary>
        /// <returns></returns>
        protected override Rectangle GetRectCore()
        {
            return _rect;
        }

        /// <summary>
        /// Sets the rectangle core.
        /// </summary>
        /// <param name="rect">The rect.</param>
        protected override void SetRectCore(Rectangle rect)
        {
            // Notifications are raised only when the value actually changes. Setting the same
            // rectangle again raises nothing.
            if (rect != this._rect)
            {
                // The changing notification is raised before the field is written, and the changed
                // notification after it.
                NotifyPropertyChanging("rect");
                this._rect = rect;
                NotifyPropertyChanged("rect");
            }
        }

        #endregion
    }
}
