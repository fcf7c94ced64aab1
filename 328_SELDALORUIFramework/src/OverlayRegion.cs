using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace SELDALOR.UI.Framework
{
    /// <summary>
    /// Defines a rectangular region on screen when overlaid on top of another UI element.
    /// </summary>
    [Serializable]
    public class OverlayRegion : IEquatable<OverlayRegion>
    {
        /// <summary>
        /// Initializes a new <c>OverlayRegion</c> instance.
        /// </summary>
        public OverlayRegion()
        {
        }

        /// <summary>
        /// Initializes a new <c>OverlayRegion</c> instance.
        /// </summary>
        public OverlayRegion(double relativeHeight, double aspectRatio, double relativeVerticalOffset, double offsetRectAspectRatio)
            : this()
        {
            RelativeHeight = relativeHeight;
            AspectRatio = aspectRatio;
            RelativeVerticalOffset = relativeVerticalOffset;
            OffsetRectAspectRatio = offsetRectAspectRatio;
        }

        /// <summary>
        /// Initializes a new <c>OverlayRegion</c> instance.
        /// </summary>
        public OverlayRegion(System.Xml.Linq.XElement overlayElement)
        {
            // The name must match exactly, with no XML namespace.
            if (overlayElement == null || overlayElement.Name != "OverlayRegion")
            {
                 throw new ArgumentException("The specified element is not an OverlayRegion.");
            }

            double d;
            System.Xml.Linq.XAttribute a = overlayElement.Attribute("Category");// will be null if not set, in which case leave its value (usually null)
            if (a != null)
                Category = a.Value;
            
            a = overlayElement.Attribute("Subcategory");// will be null if not set, in which case leave its value (usually null)
            if (a != null)
                Subcategory = a.Value;

            a = overlayElement.Attribute("Index");// will be null if not set, in which case leave its value (usually null)
            if (a != null)
                Index = Utility.IntParse(a.Value);

            a = overlayElement.Attribute("RelativeHeight");// will be null if not set, in which case leave its value (usually null)
            // Invariant culture parses "0.25" the same under any locale. A missing or unparsable
            // value leaves the property at 0.
            if (a != null && double.TryParse(a.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d))
            {
                RelativeHeight = d;
            }
            a = overlayElement.Attribute("AspectRatio");// will be null if not set, in which case leave its value (usually null)
            if (a != null && double.TryParse(a.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d))
            {
                AspectRatio = d;
            }
            a = overlayElement.Attribute("RelativeVerticalOffset");// will be null if not set, in which case leave its value (usually null)
            if (a != null && double.TryParse(a.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d))
            {
                RelativeVerticalOffset = d;
            }
            a = overlayElement.Attribute("OffsetRectAspectRatio");// will be null if not set, in which case leave its value (usually null)
            if (a != null && double.TryParse(a.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d))
            {
                OffsetRectAspectRatio = d;
            }
        }

        /// <summary>
        /// Gets the relative height (to overall image height) of the region.
        /// </summary>
        [DefaultValue(0.0)]
        public Double RelativeHeight
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the aspect ratio of the region.
        /// </summary>
        [DefaultValue(0.0)]
        public Double AspectRatio
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the vertical offset of the region (relative to overall image height).
        /// </summary>
        [DefaultValue(0.0)]
        public Double RelativeVerticalOffset
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the aspect ratio of the offset rect.
        /// </summary>
        [DefaultValue(0.0)]
        public Double OffsetRectAspectRatio
        {
            get;
            set;
        }

        [DefaultValue(null)]
        public String Category
        {
            get;
            set;
        }

        [DefaultValue(null)]
        public String Subcategory
        {
            get;
            set;
        }

        [DefaultValue(0)]
        public Int32 Index
        {
            get;
            set;
        }

        [DefaultValue(null)]
        public String Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/sets an optional delegate that populates a context menu with
        /// appropriate items.  This is passed in the context menu when/if the user
        /// right-clicks on the rendered overlay region.
        /// </summary>
        public Action<OverlayRegion, ContextMenuStrip> PopulateContextMenu
        {
            get;
            set;
        }

        public Rectangle ToPixels(Double uiElementHeight)
        {
            // All four values scale by the one height, so the region keeps its proportions when
            // the host resizes.
            Double height = uiElementHeight * this.RelativeHeight;
            Double offset = uiElementHeight * this.RelativeVerticalOffset;

            // Example: height 500, RelativeHeight 0.2, AspectRatio 1.5, RelativeVerticalOffset 0.1
            // and OffsetRectAspectRatio 3 give x 150, y 50, width 150, height 100. Math.Round
            // rounds halves to even, so 2.5 becomes 2.
            return new Rectangle(
                (Int32)Math.Round(offset * this.OffsetRectAspectRatio),
                (Int32)Math.Round(offset),
                (Int32)Math.Round(height * this.AspectRatio),
                (Int32)Math.Round(height)
                );
        }

        #region Overrides

        public Boolean Equals(OverlayRegion other)
        {
            // Only the four geometric values count. Category, Subcategory, Index, Name and
            // PopulateContextMenu are ignored, and doubles are compared exactly.
            return other != null &&
                this.RelativeHeight == other.RelativeHeight &&
                this.AspectRatio == other.AspectRatio &&
                this.RelativeVerticalOffset == other.RelativeVerticalOffset &&
                this.OffsetRectAspectRatio == other.OffsetRectAspectRatio;
        }

        public override Boolean Equals(Object obj)
        {
            return (obj is OverlayRegion) ? Equals((OverlayRegion)obj) : false;
        }

        public override Int32 GetHashCode()
        {
            Int64 rh = RelativeHeight.GetHashCode();
            Int64 ar = AspectRatio.GetHashCode();
            Int64 rvo = RelativeVerticalOffset.GetHashCode();
            Int64 orar = OffsetRectAspectRatio.GetHashCode();
            // The same four hashes are widened to 64 bits and shifted, so no bits are lost before
            // the high half is folded into the low half.
            Int64 xor   = rh ^ (ar << 8) ^ (rvo << 16) ^ (orar << 24);
            return (Int32)(xor ^ (xor >> 32));
        }

        public override String ToString()
        {
            // No format provider is given, so decimals follow the current culture.
            return String.Format("({0}; {1}; {2}; {3})", new Object[] { RelativeHeight, AspectRatio, RelativeVerticalOffset, OffsetRectAspectRatio });
        }

        #endregion
    }
}
