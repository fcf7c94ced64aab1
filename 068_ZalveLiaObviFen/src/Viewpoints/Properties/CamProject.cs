using System.ComponentModel;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Viewpoints.Properties.Converters;
using ZalveLia.Workbench.RtfText;
using SR = ZalveLia.ObviFen.Globalization.Viewpoints;

namespace ZalveLia.ObviFen.Viewpoints.Properties
{
	/// <summary>
	/// Defines the ZalveLia CamProject's Properties viewpoint
	/// </summary>
    public class CamProject : ITypeProxy
    {
        #region Attributes

        /// <summary>
        /// Define the element
        /// </summary>
        protected Isa5Library _element;

        #endregion

        #region Methods

        /// <summary>
        /// Init method to fill in real instance
        /// </summary>
        /// <param name="component">The instance</param>
        public void Init(object component)
        {
            // A component that is not an Isa5Library leaves _element null, and every member except
            // IsPasswordProtected then throws.
            _element = component as Isa5Library;
        }

        /// <summary>
        /// Gets the name of the class that is in charge of the rendering of this
        /// viewpoint. This method is part of the published interface
        /// </summary>
        /// <returns>The value</returns>
        public virtual string GetClassName()
        {
            // The class name is a localized format string filled with the library name.
            return string.Format(SR.ClassNameCamProject, _element.Name);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>The comment.</value>
        [SRIsa5.Category("CategoryInfo"),
        SRIsa5.Description("CommentCamProject"),
        SRIsa5.DisplayName("Comment")]
        public virtual string Comment
        {
            get { return _element.Comment; }

            set { _element.Comment = value; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [ReadOnly(true)]
        [SRIsa5.Description("NameCamProject"), 
        SRIsa5.DisplayName("Name"),
        SRIsa5.Category("CategoryInfo")]
        public virtual string Name
        {
            get { return _element.Name; }

            // Name is marked read-only for the property grid, but the setter still writes through
            // when called from code.
            set { _element.Name = value; }
        }

        /// <summary>
        /// Gets or sets the documentation.
        /// </summary>
        /// <value>The documentation.</value>
        [SRIsa5.Description("DescriptionCamProject"),
        SRIsa5.Category("CategoryInfo"),
        SRIsa5.DisplayName("Description")]
        public virtual RtfText Documentation
        {
            // A new RtfText is built on each read; edits are written back to the library through
            // the setter delegate.
            get { return new RtfText(_element.Documentation, s => _element.Documentation = s); }
        }

        /// <summary>
        /// Gets the MDB path.
        /// </summary>
        /// <value>The path.</value>
        [SRIsa5.DisplayName("Path"), 
        SRIsa5.Description("PathMDB"), 
        SRIsa5.Category("CategoryInfo")]
        public virtual string Path
        {
            // The path shown is the element's moniker.
            get { return _element.Moniker; }
        }

        /// <summary>
        /// Gets the networks.
        /// </summary>
        /// <value>The networks.</value>
        [SRIsa5.Description("NetworksCamProjects"), 
        SRIsa5.DisplayName("Networks"), 
        SRIsa5.Category("Settings"),
        Browsable(false)]
        public virtual Isa5DPMNetworkCollection Networks
        {
            // Null if the networks collection is not an Isa5DPMNetworkCollection.
            get { return _element.Networks as Isa5DPMNetworkCollection; }
        }

        /// <summary>
        /// Gets or sets the online behavior.
        /// </summary>
        /// <value>The online behavior.</value>
        [SRIsa5.Category("CategorySettings"),
        SRIsa5.Description("OnlineBehaviorDescription"), 
        SRIsa5.DisplayName("OnlineBehavior"), 
        TypeConverter(typeof(Isa5OnlineBehaviorConverter))]
        public virtual AcfOnlineBehavior OnlineBehavior
        {
            get
            {
                return _element.OnlineBehavior;
            }

            set
            {
                _element.OnlineBehavior = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the element is password protected.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the element is password protected, <c>false</c>
        /// otherwise.
        /// </value>
        [SRIsa5.Description("IsPasswordProtectedDescription"),
        SRIsa5.Category("CategoryInfo"),
        SRIsa5.DisplayName("IsPasswordProtected")]
        public virtual bool IsPasswordProtected
        {
            get
            {
                // The only member guarded against a missing element; it reports false.
                return _element != null && _element.IsPasswordProtected;
            }
        }

        #endregion

        /// <summary>
        /// Overrides the <see cref="object.ToString"/> method.
        /// 
        /// The name is displayed on the CamProject element in the workspace tree.
        /// </summary>
        /// <returns>The name of this element as a string</returns>
        public override string ToString()
        {
            // The workspace tree label is the library name, so this throws before Init has
            // supplied a library.
            return this.Name;
        }
    }
}
