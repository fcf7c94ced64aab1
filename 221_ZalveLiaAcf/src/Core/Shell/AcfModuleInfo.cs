using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using log4net;
using ZalveLia.Acf;

namespace ZalveLia.Acf.Core.Shell
{
    /// <summary>
    /// Represents information about an ACF module.
    /// </summary>
    public class AcfModuleInfo : IAcfModuleInfo2
    {
        /// <summary>
        /// Defaults to the neutral icon, so Image is never null unless a subclass sets it to null.
        /// </summary>
        private Icon _imageInfo = Resources.NeutralIcon;
		/// <summary>
		/// All string fields start as empty strings rather than null, so getters return "" for any
		/// attribute the assembly does not declare.
		/// </summary>
		private string _trademarkInfo = string.Empty;
		private string _titleInfo = string.Empty;
        private string _productName = string.Empty;
        private string _companyName = string.Empty;
        private string _descriptionInfo = string.Empty;
		private string _copyrightInfo = string.Empty;
        private string _versionInfo = string.Empty;
		private string _licenseKeyInfo = string.Empty;

        /// <summary>
        /// Stays null until a subclass assigns File; Title reads it when no title is set.
        /// </summary>
        private FileInfo _fileInfo;
        private string _assemblyVersion = string.Empty;
        private string _comments = string.Empty;
        private string _internalName = string.Empty;
        private string _privateBuild = string.Empty;
        private string _productVersion = string.Empty;
        private string _specialBuild = string.Empty;

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="AcfModuleInfo"/> class.
        /// </summary>
        public AcfModuleInfo()
        {
        }

        #endregion Construction

        #region Characteristics

        /// <summary>
        /// Gets file name information.
        /// </summary>
        /// <value>
        /// The file information.
        /// </value>
        public FileInfo File
        {
            get { return _fileInfo; }
			protected set { _fileInfo = value; }
        }

        /// <summary>
        /// Gets the module's image.
        /// </summary>
        /// <value>
        /// The image.
        /// </value>
        public Icon Image
        {
            get { return _imageInfo; }
			protected set { _imageInfo = value; }
        }

        /// <summary>
        /// Gets the trademark.
        /// </summary>
        /// <value>
        /// The trademark.
        /// </value>
        public string Trademark
        {
            get { return _trademarkInfo; }
			protected set { _trademarkInfo = value; }
        }

        /// <summary>
        /// Gets the information title.
        /// </summary>
        /// <remarks>
        /// In case we do not have a value, we return the file name.
        /// </remarks>
        /// <value>
        /// The information title.
        /// </value>
        public string Title
        {
            // Falls back to the file name only when the title is null or empty; with no title and
            // no File assigned this throws NullReferenceException.
            get { return (!string.IsNullOrEmpty(_titleInfo)) ? _titleInfo : _fileInfo.Name; }
			protected set { _titleInfo = value; }
        }

        /// <summary>
        /// Gets the name of the product.
        /// </summary>
        /// <value>
        /// The name of the product.
        /// </value>
        public string Product
        {
            get { return _productName; }
			protected set { _productName = value; }
        }

        /// <summary>
        /// Gets the name of the company.
        /// </summary>
        /// <value>
        /// The name of the company.
        /// </value>
        public string Company
        {
            get { return _companyName; }
            protected set { _companyName = value; }
        }

        /// <summary>
        /// Gets a description for the module.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            get { return _descriptionInfo; }
			protected set { _descriptionInfo = value; }
        }

        /// <summary>
        /// Gets a copyright message.
        /// </summary>
        /// <value>
        /// The copyright.
        /// </value>
        public string Copyright
        {
            get { return _copyrightInfo; }
			protected set { _copyrightInfo = value; }
        }

        /// <summary>
        /// Gets the version of the module.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public string Version
        {
            get { return _versionInfo; }
			protected set { _versionInfo = value; }
        }

        /// <summary>
        /// Gets the license key of the module.
        /// </summary>
        /// <value>
        /// The license key.
        /// </value>
        public string LicenseKey
        {
            get { return _licenseKeyInfo; }
            protected set { _licenseKeyInfo = value; }
        }

        /// <summary>
        /// Gets an identifier that represents this instance.
        /// </summary>
        /// <returns>
        /// Identifier associated with this instance.
        /// </returns>
        /// <remarks>
        /// This method uses the formula: "MODULEINFO[PRODUCT_NAME '|' TITLE '|' VERSION]"
        /// </remarks>
        private string GetID()
        {
            // Uses the raw title field, not the Title property, so the file-name fallback never
            // enters the identifier. Example: product "Acf", title "Core", version "1.2" gives
            // "ACF|CORE|1.2".
            string rawID = _productName + "|" + _titleInfo + "|" + _versionInfo;
            // Upper-casing makes the identifier case-insensitive for module comparisons, yielding
            // "MODULEINFO[ACF|CORE|1.2]".
            return "MODULEINFO[" + rawID.ToUpper() + "]";
        }

        #endregion Characteristics

        #region System.Object

        /// <summary>
        /// Computes a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hashcode.
        /// </returns>
        /// <remarks>
        /// This method returns hashcode computed upon the identifier that is
        /// associated with this instance.
        /// </remarks>
        public override int GetHashCode()
        {
            // Hashing the same identifier that Equals compares keeps equal instances in the same
            // hash bucket.
            return GetID().GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified <paramref name="obj"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <paramref name="obj"/> is equal to this instance;
        /// otherwise, <c>false</c>.
        /// </returns>
        /// <remarks>
        /// This method accepts either object of the same type as
        /// <see cref="AcfModuleInfo"/> or a string that represents the
        /// identifier that is associated with this instance.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override bool Equals(object obj)
        {
            try
            {
                // A string argument is compared to the identifier directly and must already be in
                // the upper-cased "MODULEINFO[...]" form to match.
                string idObj = (obj as string);
                if (idObj != null)
                {
                    // Ordinal, case-sensitive comparison: a lower-case identifier string will not
                    // match.
                    return GetID().Equals(idObj);
                }

                // Two instances with the same product, title and version are equal even when they
                // come from different files.
                AcfModuleInfo moduleObj = (obj as AcfModuleInfo);
                return (moduleObj != null) &&
                       GetID().Equals(((AcfModuleInfo)obj).GetID());
            }
            catch (Exception ex)
            {
                // Any exception is logged through log4net and reported as "not equal" rather than
                // thrown from Equals.
                LogManager.GetLogger(GetType()).Error(ex);
			    return false;
            }
        }

        /// <summary>
        /// Returns the information title.
        /// </summary>
        /// <returns>
        /// The information title.
        /// </returns>
        /// <remarks>
        /// This method returns the information title of this instance but
        /// appends the (license) key to it if the key is not an empty string.
        /// </remarks>
        public override string ToString()
        {
            // Uses the raw title field, so this returns an empty string, not the file name, when
            // no title is set; the key is tab-separated for column display.
            return (string.IsNullOrEmpty(_licenseKeyInfo)) ? _titleInfo :
                                                            _titleInfo + "\t" + _licenseKeyInfo;
        }

        #endregion System.Object

        #region IAcfModuleInfo2 Members

        /// <summary>
        /// Gets the version of the module's assembly.
        /// </summary>
        /// <value>
        /// The version of the assembly.
        /// </value>
        public string AssemblyVersion
        {
            get { return _assemblyVersion; }
			protected set { _assemblyVersion = value; }
        }

        /// <summary>
        /// Gets comments about the module.
        /// </summary>
        /// <value>
        /// The comments.
        /// </value>
        public string Comments
        {
            get { return _comments; }
			protected set { _comments = value; }
        }

        /// <summary>
        /// Gets the internal name of the module.
        /// </summary>
        /// <value>
        /// The internal name.
        /// </value>
        /// <remarks>
        /// Normally internal name of the module should be equal to its filename.
        /// </remarks>
        public string InternalName
        {
            get { return _internalName; }
			protected set { _internalName = value; }
        }

        /// <summary>
        /// Gets private build version information of the module.
        /// </summary>
        /// <value>
        /// The private build.
        /// </value>
        public string PrivateBuild
        {
            get { return _privateBuild; }
			protected set { _privateBuild = value; }
        }

        /// <summary>
        /// Gets the version of the product.
        /// </summary>
        /// <value>
        /// The version of the product.
        /// </value>
        public string ProductVersion
        {
            get { return _productVersion; }
			protected set { _productVersion = value; }
        }

        /// <summary>
        /// Gets build version information of the module.
        /// </summary>
        /// <value>
        /// The build.
        /// </value>
        /// <remarks>
        /// This value is not equal to <see cref="Version"/> as the <see cref="Version"/>
        /// corresponds to a major version but the build corresponds to a published release.
        /// </remarks>
        public string SpecialBuild
        {
            // Set by no assignment in AcfAssemblyModuleInfo, so it stays empty unless another
            // subclass sets it.
            get { return _specialBuild; }
			protected set { _specialBuild = value; }
        }
        #endregion IAcfModuleInfo2 Members
    }
}
