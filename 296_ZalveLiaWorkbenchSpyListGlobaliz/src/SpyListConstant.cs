/*
 * Supplies string keys and three attribute subclasses that turn those keys into text for the
 * current UI culture. Each key is passed to one of the nested attributes, which looks it up
 * through ResSpyList.ResourceManager instead of showing it as literal text. Description and
 * display name are looked up on their first read and then kept, while the category is looked up
 * once through the base class's localization hook.
 */
using ZalveLia.Util.ResourceManager;
using System;
using System.Text;

namespace ZalveLia.Workbench.SpyList.Globalization
{
    /// <summary>
    /// Each constant's value equals its own name, so the value is the resource key that the
    /// attributes below look up.
    /// </summary>
    public class SpyListConstant
    {
        #region Attributes
        /// <summary>
        /// Display-name keys for the grid colour settings; each has a matching Description key
        /// below with the same suffix.
        /// </summary>
        public const string NameColumnHeaderCellColor = "NameColumnHeaderCellColor";
        public const string NameColumnHeaderTextColor = "NameColumnHeaderTextColor";
        public const string NameTopLeftHeaderCellColor = "NameTopLeftHeaderCellColor";
        public const string NameRowHeaderCellColor = "NameRowHeaderCellColor";
        public const string NameRecordFieldCellColor = "NameRecordFieldCellColor";
        public const string NameAlternateRecordFieldCellColor = "NameAlternateRecordFieldCellColor";
        public const string NameAddNewRecordFieldCellColor = "NameAddNewRecordFieldCellColor";
        public const string NameFilterBarCellColor = "NameFilterBarCellColor";
        public const string NameBordersColor = "NameBordersColor";
        public const string NameInvalidSymbolRowColor = "NameInvalidSymbolRowColor";
        public const string NameInvalidSymbolRowTextColor = "NameInvalidSymbolRowTextColor";

        /// <summary>
        /// Display-name keys for switches that show or hide parts of the grid.
        /// </summary>
        public const string NameShowGroupDropArea = "NameShowGroupDropArea";
        public const string NameShowFilterBar = "NameShowFilterBar";
        public const string NameShowCaptionRow = "NameShowCaptionRow";
        public const string NameIndentSubItems = "NameIndentSubItems";
        public const string NameShowNavigationBar = "NameShowNavigationBar";

        /// <summary>
        /// Display-name keys for the list's name and its monitoring refresh rate.
        /// </summary>
        public const string NameSpyListName = "NameSpyListName";
        public const string NameRefreshRateMonitoring = "NameRefreshRateMonitoring";

        /// <summary>
        /// Description keys, in the same order and groups as the display-name keys above.
        /// </summary>
        public const string DescriptionColumnHeaderCellColor = "DescriptionColumnHeaderCellColor";
        public const string DescriptionColumnHeaderTextColor = "DescriptionColumnHeaderTextColor";
        public const string DescriptionTopLeftHeaderCellColor = "DescriptionTopLeftHeaderCellColor";
        public const string DescriptionRowHeaderCellColor = "DescriptionRowHeaderCellColor";
        public const string DescriptionRecordFieldCellColor = "DescriptionRecordFieldCellColor";
        public const string DescriptionAlternateRecordFieldCellColor = "DescriptionAlternateRecordFieldCellColor";
        public const string DescriptionAddNewRecordFieldCellColor = "DescriptionAddNewRecordFieldCellColor";
        public const string DescriptionFilterBarCellColor = "DescriptionFilterBarCellColor";
        public const string DescriptionBordersColor = "DescriptionBordersColor";
        public const string DescriptionInvalidSymbolRowColor = "DescriptionInvalidSymbolRowColor";
        public const string DescriptionInvalidSymbolRowTextColor = "DescriptionInvalidSymbolRowTextColor";

        public const string DescriptionShowGroupDropArea = "DescriptionShowGroupDropArea";
        public const string DescriptionShowFilterBar = "DescriptionShowFilterBar";
        public const string DescriptionShowCaptionRow = "DescriptionShowCaptionRow";
        public const string DescriptionIndentSubItems = "DescriptionIndentSubItems";
        public const string DescriptionShowNavigationBar = "DescriptionShowNavigationBar";

        public const string DescriptionSpyListName = "DescriptionSpyListName";
        public const string DescriptionRefreshRateMonitoring = "DescriptionRefreshRateMonitoring";
        #endregion Attributes

        #region Categories
        /// <summary>
        /// Category keys, passed to the nested CategoryAttribute so that properties are grouped
        /// under localized headings.
        /// </summary>
        public const string CategoryLookAndFeelGridColor = "CategoryLookAndFeelGridColor";
        public const string CategoryBehaviorOptions = "CategoryBehaviorOptions";
        public const string CategoryInfo = "CategoryInfo";
        public const string CategoryAdvanced = "CategoryAdvanced";

        #endregion Categories

        #region Description Attribute Class
        /// <summary>
        /// Takes a resource key where the base class takes literal text and swaps in the localized
        /// text on the first read.
        /// </summary>
        [AttributeUsage(AttributeTargets.All)]
        public sealed class DescriptionAttribute : System.ComponentModel.DescriptionAttribute
        {
            /// <summary>
            /// Set on the first read so the resource lookup runs only once per attribute instance.
            /// </summary>
            private bool _replaced = false;

            public DescriptionAttribute(string description) : base(description) { }

            public override string Description
            {
                get
                {
                    // A later change of CurrentUICulture does not reach an instance that has
                    // already been read, because the flag stops any further lookup.
                    if (!_replaced)
                    {
                        _replaced = true;
                        // For example, a key of "DescriptionBordersColor" is replaced by the text
                        // stored under that key for the current UI culture. If no entry exists,
                        // GetString returns null, and that null is stored.
                        DescriptionValue = ResSpyList.ResourceManager.GetString(base.Description, System.Globalization.CultureInfo.CurrentUICulture);
                    }

                    // After the replacement, base.Description returns the stored localized text
                    // rather than the key.
                    return base.Description;
                }
            }
        }
        #endregion Description Attribute Class

        #region DisplayName Attribute Class
        /// <summary>
        /// Works the same way as the description attribute above, but for the name shown for a
        /// property.
        /// </summary>
        [AttributeUsage(AttributeTargets.All)]
        public sealed class DisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
        {
            private bool _replaced = false;

            public DisplayNameAttribute(string displayName) : base(displayName) { }

            public override string DisplayName
            {
                get
                {
                    if (!_replaced)
                    {
                        _replaced = true;
                        // Overwrites the key held in DisplayNameValue, so every later read returns
                        // the looked-up name.
                        DisplayNameValue = ResSpyList.ResourceManager.GetString(base.DisplayName, System.Globalization.CultureInfo.CurrentUICulture);
                    }

                    return base.DisplayName;
                }
            }
        }
        #endregion DisplayName Attribute Class

        #region Category Attribute Class
        /// <summary>
        /// Needs no flag of its own, because the base class calls GetLocalizedString when Category
        /// is first read and keeps the result.
        /// </summary>
        [AttributeUsage(AttributeTargets.All)]
        public sealed class CategoryAttribute : System.ComponentModel.CategoryAttribute
        {

            public CategoryAttribute(string category) : base(category) { }

            /// <summary>
            /// If the key has no entry, this returns null, and the base class then keeps the key
            /// itself as the category name.
            /// </summary>
            protected override string GetLocalizedString(string value)
            {
                return ResSpyList.ResourceManager.GetString(value, System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        #endregion


    }

}
