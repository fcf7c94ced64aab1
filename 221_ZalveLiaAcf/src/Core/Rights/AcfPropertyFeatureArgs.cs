using System;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Default implementation of IAcfPropertyFeatureArgs.
    /// </summary>
    [Serializable]
    public class AcfPropertyFeatureArgs : IAcfPropertyFeatureArgs
    {
        /// <summary>
        /// Creates a new arguments instance for a feature checking access to the specified property.
        /// </summary>
        /// <param name="propertyName"></param>
        public AcfPropertyFeatureArgs(string propertyName)
        {
            // A null name is refused up front so PropertyName is never null.
            if (propertyName == null)
            {
                throw new ArgumentNullException("propertyName");
            }

            _propertyName = propertyName;
        }

        #region IAcfPropertyFeatureArgs Members
        /// <summary>
        /// The name of the property being checked for access.
        /// </summary>
        public string PropertyName
        {
            get { return _propertyName; }
        }

        #endregion

        #region Member fields
        /// <summary>
        /// Backing store for the 'PropertyName' property.
        /// </summary>
        private readonly string _propertyName;
        #endregion
    }
}
