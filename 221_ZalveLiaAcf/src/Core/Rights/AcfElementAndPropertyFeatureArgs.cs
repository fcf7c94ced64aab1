using ZalveLia.Acf;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Implements: IAcfElementFeatureArg and IAcfPropertyFeatureArgs.
    /// </summary>
    public class AcfElementAndPropertyFeatureArgs : IAcfElementFeatureArg, IAcfPropertyFeatureArgs
    {
        #region Private Memebers

        /// <summary>
        /// Both values are fixed at construction, and neither is checked for null.
        /// </summary>
        private readonly IAcfElement _element;
        private readonly string _propertyName;

        #endregion

        #region Public Ctors

        /// <summary>
        /// Initializes a new instance of the<see cref="AcfElementAndPropertyFeatureArgs"/> class.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="propertyName">Name of the property.</param>
        public AcfElementAndPropertyFeatureArgs(IAcfElement element, string propertyName)
        {
            this._element = element;
            this._propertyName = propertyName;
        }

        #endregion

        #region IAcfElementFeatureArg Members

        /// <summary>
        /// Gets the element.
        /// </summary>
        /// <value>The element.</value>
        public IAcfElement Element
        {
            get { return _element; }
        }

        #endregion

        #region IAcfPropertyFeatureArgs Members

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        /// <value>The name of the property.</value>
        public string PropertyName
        {
            get { return _propertyName; }
        }

        #endregion
    }
}
