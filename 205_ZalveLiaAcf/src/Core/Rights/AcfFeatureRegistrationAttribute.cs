using System;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Specifies feature registration attributes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly |
        AttributeTargets.Class | AttributeTargets.Struct |
        AttributeTargets.Constructor | AttributeTargets.Method,
        AllowMultiple = true, Inherited = false)]
    [Serializable]
    internal sealed class AcfFeatureRegistrationAttribute : Attribute
    {
        /// <summary>
        /// Declares the base constructor.
        /// </summary>
        /// <param name="FeatureId"></param>
        public AcfFeatureRegistrationAttribute(string FeatureId)
        {
            // The parameter is capitalised like the property, so it must be assigned through this
            // constructor argument.
            FeatureID = FeatureId;
        }

        /// <summary>
        /// Gets or sets the feature matrix feature identifier.
        /// </summary>
        public string FeatureID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the feature matrix feature name.
        /// </summary>
        public string FeatureName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the feature matrix feature description.
        /// </summary>
        public string FeatureDescription
        {
            get;
            set;
        }
    }
}
