/*
 * Decides whether a module's presentation data asks for long reset text by searching an object
 * catalog for an entry named ShowLongResetText in the module's presentation folder.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Defines the <see cref="PresentationExtensions" />
    /// </summary>
    public static class PresentationExtensions
    {
        #region Members
        /// <summary>
        /// Defines the s_XmlShowLongResetText
        /// </summary>
        private const string s_XmlShowLongResetText = "ShowLongResetText";

        /// <summary>
        /// Defines the s_PresentationFilePrefix
        /// </summary>
        private const string s_PresentationFilePrefix = "P_";

        #endregion Members

        #region Methods

        public static Response<bool> GetShowLongResetText(this ObjectCatalog catalog, ModuleId id)
        {
            // A null id skips the search and yields false.
            if (id.IsNotNull())
            {
                Response<List<CatalogItem<TypeInfo>>> presentationCatalogItems =
                    catalog.GetObjectsInfoOnly(id.AllIdParts, (string s, ObjectCatalogFolderInfo f) =>
                    {
                        // A folder matches only when its name equals P_ followed by its hash as at
                        // least eight uppercase hex digits, compared ordinally; for example, hash
                        // 0x1A2B gives P_00001A2B.
                        return s.Equals(s_PresentationFilePrefix + f.Hash.ToString("X8", CultureInfo.InvariantCulture),
                            StringComparison.Ordinal);
                    }, s_XmlShowLongResetText);

                if (!presentationCatalogItems.Result.IsSuccess())
                {
                    // A failed lookup passes its result on instead of reporting false, so callers
                    // can tell an error from an absent entry.
                    return new Response<bool>(presentationCatalogItems.Result);
                }

                // Search the catalog items for the node name.
                foreach (CatalogItem<TypeInfo> item in presentationCatalogItems.Data)
                {
                    // The first item whose node name matches exactly returns true; an empty list
                    // falls through to false.
                    if (item.Node.Name == s_XmlShowLongResetText)
                    {
                        return new Response<bool>(true, DateTime.MinValue);
                    }
                }
            }

            return new Response<bool>(false, DateTime.MinValue);
        }

        #endregion Methods
    }
}
