/*
 * Exposes an Isa5Tag through Symbolic for the property grid. It adds Comment and Order in the info
 * category, both read and written directly on the wrapped element, and hides the inherited
 * FullName from browsing.
 */
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;
using System.ComponentModel;

namespace ZalveLia.ObviFen.Viewpoints.Properties
{
    public class Group : Symbolic<Isa5Tag>
    {
        [SRIsa5.Category("CategoryInfo")]
        [SRIsa5.Description("CommentElement")]
        [SRIsa5.DisplayName("Comment")]
        public string Comment
        {
            get { return base._element.Comment; }
            set { base._element.Comment = value; }
        }

        [SRIsa5.DisplayName("TagOrder")]
        [SRIsa5.Description("TagOrderDescription")]
        [SRIsa5.Category("CategoryInfo")]
        public int Order
        {
            get => base._element.Order;
            set
            {
                base._element.Order = value;
            }
        }

        /// <summary>
        /// The value still comes from the base implementation; only its visibility in the grid
        /// changes.
        /// </summary>
        [Browsable(false)]
        public override string FullName
        {
            get
            {
                return base.FullName;
            }
        }

        /// <summary>
        /// The element name is the only argument given to the localized format string.
        /// </summary>
        public override string GetClassName()
        {
            return string.Format(Globalization.Viewpoints.ClassNameGroup, _element.Name);
        }
    }
}
