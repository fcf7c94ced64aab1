using System;
using System.Security;
using System.Collections;
using System.Diagnostics;
using ZalveLia.Acf;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// AcfFeatureElement.
    /// </summary>
    [DebuggerDisplay("{Name}")]
    internal partial class AcfFeatureElement : IAcfFeatureElement
    {
        #region Public Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="AcfFeatureElement"/> class.
        /// </summary>
        internal AcfFeatureElement()
        {
            // The default constructor leaves the name, description and module unset until FromXml
            // fills them.
            this.Id = new FeatureId();
            this.Children = new ArrayList();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AcfFeatureElement"/> class.
        /// </summary>
        /// <param name="id">The feature id.</param>
        internal AcfFeatureElement(IAcfId id)
        {
            // A FeatureId supplies both the module and the feature name. Any other id uses its
            // ToString as the name, and null gives an empty name.
            FeatureId fid = id as FeatureId;
            if (null != fid)
            {
                this.Id = fid;
                this.ModuleId = fid.Module;
                this.Name = fid.Feature;
            }
            else
            {
                this.Id = id;
                this.Name = (null == this.Id) ? string.Empty : this.Id.ToString();
            }

            this.Children = new ArrayList();
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Gets or sets the module id.
        /// </summary>
        /// <value>The module id.</value>
        private Guid ModuleId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the feature id.
        /// </summary>
        /// <value>The feature id.</value>
        private string FeatureId
        {
            get;
            set;
        }

        #endregion

        #region IAcfFeatureElement Members

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the help F1 keyword.
        /// </summary>
        /// <value>The help keyword.</value>
        public string HelpKeyword
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public IAcfId Id
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the feature element name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the children of this feature.
        /// </summary>
        /// <value>The children.</value>
        public ArrayList Children
        {
            get;
            private set;
        }

        #endregion

        #region ISecurityEncodable Members

        /// <summary>
        /// Initializes the state of this feature element from the specified XML encoding,
        /// </summary>
        /// <param name="securityElement">The XML encoding used to initialize this object.</param>
        public void FromXml(SecurityElement securityElement)
        {
            if (null == securityElement)
            {
                throw new ArgumentNullException("securityElement");
            }

            try
            {
                const string attributeModuleId = "ModuleId";
                string attrModuleId = (string)securityElement.Attributes[attributeModuleId];
                // ModuleId and FeatureId are required. Name, Description and HelpF1Keyword are
                // optional and keep their previous values when they are missing or empty.
                if (string.IsNullOrEmpty(attrModuleId))
                {
                    throw new ArgumentException("Missing mandatory attribute.",
                        "Attribute \"" + attributeModuleId + "\" in parameter securityElement");
                }

                // The Guid constructor throws FormatException for malformed text. That exception
                // is not converted by the catch below.
                ModuleId = new Guid(attrModuleId);

                const string attributeFeatureId = "FeatureId";
                string attrFeatureId = (string)securityElement.Attributes[attributeFeatureId];
                if (string.IsNullOrEmpty(attrFeatureId))
                {
                    throw new ArgumentException("Missing mandatory attribute.",
                        "Attribute \"" + attributeFeatureId + "\" in parameter securityElement");
                }

                this.FeatureId = attrFeatureId;

                // Id is rebuilt from the attributes, replacing any id given to the constructor.
                Id = new FeatureId(ModuleId, this.FeatureId);

                const string attributeNmane = "Name";
                string attrName = (string)securityElement.Attributes[attributeNmane];
                if (!string.IsNullOrEmpty(attrName))
                {
                    Name = attrName;
                }

                const string attributeDescription = "Description";
                string attrDescroiption = (string)securityElement.Attributes[attributeDescription];
                if (!string.IsNullOrEmpty(attrDescroiption))
                {
                    Description = attrDescroiption;
                }

                const string helpF1Key = "HelpF1Keyword";
                string attrHelpKeyword = (string)securityElement.Attributes[helpF1Key];
                if (!string.IsNullOrEmpty(attrHelpKeyword))
                {
                    HelpKeyword = attrHelpKeyword;
                }
            }
            catch (InvalidCastException e)
            {
                throw new ArgumentException("Invalid attribute in parameter securityElement. "
                    + e.Message);
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // Equality and hashing use Id only, so elements with the same id but different names
            // are equal. A null Id throws here.
            return this.Id.GetHashCode();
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
            bool rc = false;

            IAcfFeatureElement fe = obj as IAcfFeatureElement;
            if (null != fe)
            {
                rc = Id.Equals(fe.Id);
            }

            return rc;
        }

        #endregion
    }
}
