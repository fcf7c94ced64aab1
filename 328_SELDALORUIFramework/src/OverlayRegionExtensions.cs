/*
 * Turns an OverlayRegion XML element into an OverlayRegion object and filters OverlayRegion
 * sequences by category, optionally narrowed by subcategory. Parsing starts from a new object and
 * fills only attributes that are present and parse. The list filters return null instead of an
 * empty list, and all filters return null for a null sequence without checking their string
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace SELDALOR.UI.Framework
{
    /// <summary>
    /// Provides extension methods for OverlayRegion-related classes.
    /// </summary>
    public static class OverlayRegionExtensions
    {
        /// <summary>
        /// An extension method that creates and returns an OverlayRegion representation
        /// of the XElement.
        /// </summary>
        /// <param name="element">
        /// An XElement representation of an overlay region.
        /// </param>
        /// <returns>An OverlayRegion representation of the element.</returns>
        public static OverlayRegion ToOverlayRegion(this XElement element)
        {
            OverlayRegion overlayRegion = new OverlayRegion();

            // A null element, a different element name and an element without attributes all
            // return the untouched new object, never null. Callers cannot tell these apart from an
            // element whose attributes all failed to parse.
            if (element == null || element.Name != "OverlayRegion" || !element.HasAttributes)
            {
                return overlayRegion;
            }

            // The invariant culture makes "0.75" parse the same under any machine locale, and
            // NumberStyles.Float also accepts exponents such as "7.5E-1". A missing or unparsable
            // value leaves the property as the constructor set it.
            double doubleValue;
            XAttribute attribute = element.Attribute("RelativeHeight");
            if (attribute != null && Double.TryParse(attribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
            {
                overlayRegion.RelativeHeight = doubleValue;
            }

            attribute = element.Attribute("AspectRatio");
            if (attribute != null && Double.TryParse(attribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
            {
                overlayRegion.AspectRatio = doubleValue;
            }

            attribute = element.Attribute("RelativeVerticalOffset");
            if (attribute != null && Double.TryParse(attribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
            {
                overlayRegion.RelativeVerticalOffset = doubleValue;
            }

            attribute = element.Attribute("OffsetRectAspectRatio");
            if (attribute != null && Double.TryParse(attribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
            {
                overlayRegion.OffsetRectAspectRatio = doubleValue;
            }

            // Name and Category are copied verbatim without parsing, so an empty attribute yields
            // an empty string.
            attribute = element.Attribute("Name");
            if (attribute != null)
            {
                overlayRegion.Name = attribute.Value;
            }

            attribute = element.Attribute("Category");
            if (attribute != null)
            {
                overlayRegion.Category = attribute.Value;
            }

            attribute = element.Attribute("Index");
            int intValue;
            // Unlike the doubles, Index is parsed with the default integer style and the current
            // culture, so "3" works but "3.0" or "1e2" leave Index unset.
            if (attribute != null && Int32.TryParse(attribute.Value, out intValue))
            {
                overlayRegion.Index = intValue;
            }

            return overlayRegion;
        }

        /// <summary>
        /// Matches Category by ordinal string equality and keeps the sequence's order. An empty
        /// result becomes null, so callers must null-check rather than test Count.
        /// </summary>
        public static IList<OverlayRegion> OfCategory(this IEnumerable<OverlayRegion> overlayRegions, string category)
        {
            IList<OverlayRegion> countermeasures = null;
            if (overlayRegions != null)
            {
                Utility.VerifyParamNotNull(category, "category");

                countermeasures = overlayRegions.Where(overlay => overlay.Category == category).ToList();
                if (countermeasures.Count == 0)
                {
                    countermeasures = null;
                }
            }
            return countermeasures;
        }

        /// <summary>
        /// Both strings must match exactly. A region with Category "A" and Subcategory "B" is
        /// returned by OfCategory("A") and OfCategory("A", "B"), but not by OfCategory("A", "C").
        /// </summary>
        public static IList<OverlayRegion> OfCategory(this IEnumerable<OverlayRegion> overlayRegions,
            string category, string subcategory)
        {
            IList<OverlayRegion> countermeasures = null;
            if (overlayRegions != null)
            {
                Utility.VerifyParamNotNull(category, "category");
                Utility.VerifyParamNotNull(subcategory, "subcategory");

                countermeasures = overlayRegions.Where(overlay =>
                    overlay.Category == category && overlay.Subcategory == subcategory).ToList();
                if (countermeasures.Count == 0)
                {
                    countermeasures = null;
                }
            }
            return countermeasures;
        }

        /// <summary>
        /// Returns the first match in enumeration order, stopping there. It returns null when
        /// nothing matches or the sequence is null.
        /// </summary>
        public static OverlayRegion FirstOfCategory(this IEnumerable<OverlayRegion> overlayRegions, string category)
        {
            OverlayRegion overlayRegion = null;
            if (overlayRegions != null) 
            {
                Utility.VerifyParamNotNull(category, "category");

                overlayRegion = overlayRegions.FirstOrDefault(overlay => overlay.Category == category);
            }
            return overlayRegion;
        }

        /// <summary>
        /// Same lookup as the single-category overload, but a region must match both strings.
        /// </summary>
        public static OverlayRegion FirstOfCategory(
            this IEnumerable<OverlayRegion> overlayRegions, string category, string subcategory)
        {
            OverlayRegion overlayRegion = null;
            if (overlayRegions != null)
            {
                Utility.VerifyParamNotNull(category, "category");
                Utility.VerifyParamNotNull(subcategory, "subcategory");

                overlayRegion = overlayRegions.FirstOrDefault(overlay => 
                    overlay.Category == category && overlay.Subcategory == subcategory);
            }
            return overlayRegion;
        }
    }
}
