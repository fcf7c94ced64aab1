using System;
using System.Globalization;
using System.ComponentModel;

namespace ZalveLia.Workbench.CrossReferenceBrowser.Globalization
{
    /// <summary>
    /// A list of caption used by ForceCodeCrossReferenceBrowser or a centralisation to 
    /// ease translation.
    /// </summary>
    public class CrossReferenceBrowserConstant
    {
        /// <summary>
        /// Name of the property related to SearchHighlightColor.
        /// </summary>
        public const string NameSearchHighlightColor = "NameSearchHighlightColor";

        /// <summary>
        /// Name of the property related to GridRowColor.
        /// </summary>
        public const string NameGridRowColor = "NameGridRowColor";

        /// <summary>
        /// Name of the property related to AlternatingGridRowColor.
        /// </summary>
        public const string NameAlternatingGridRowColor = "NameAlternatingGridRowColor";

        /// <summary>
        /// Name of the property related to SymbolSelectionColor.
        /// </summary>
        public const string NameSymbolSelectionColor = "NameSymbolSelectionColor";

        /// <summary>
        /// Name of the property related to ReferenceSelectionColor.
        /// </summary>
        public const string NameReferenceSelectionColor = "NameReferenceSelectionColor";

        /// <summary>
        /// Name of the property related to UsedOnceTextColor.
        /// </summary>
        public const string NameUsedOnceTextColor = "NameUsedOnceTextColor";

        /// <summary>
        /// Name of the property related to UsedManyTextColor.
        /// </summary>
        public const string NameUsedManyTextColor = "NameUsedManyTextColor";

        /// <summary>
        /// Name of the property related to NotUsedTextColor.
        /// </summary>
        public const string NameNotUsedTextColor = "NameNotUsedTextColor";

        /// <summary>
        /// Description of the property related to SearchHighlightColor.
        /// </summary>
        public const string DescriptionSearchHighlightColor = "DescriptionSearchHighlightColor";

        /// <summary>
        /// Description of the property related to GridRowColor.
        /// </summary>
        public const string DescriptionGridRowColor = "DescriptionGridRowColor";

        /// <summary>
        /// Description of the property related to AlternatingGridRowColor.
        /// </summary>
        public const string DescriptionAlternatingGridRowColor = "DescriptionAlternatingGridRowColor";

        /// <summary>
        /// Description of the property related to SymbolSelectionColor.
        /// </summary>
        public const string DescriptionSymbolSelectionColor = "DescriptionSymbolSelectionColor";

        /// <summary>
        /// Description of the property related to ReferenceSelectionColor.
        /// </summary>
        public const string DescriptionReferenceSelectionColor = "DescriptionReferenceSelectionColor";

        /// <summary>
        /// Description of the property related to UsedOnceTextColor.
        /// </summary>
        public const string DescriptionUsedOnceTextColor = "DescriptionUsedOnceTextColor";

        /// <summary>
        /// Description of the property related to UsedManyTextColor.
        /// </summary>
        public const string DescriptionUsedManyTextColor = "DescriptionUsedManyTextColor";

        /// <summary>
        /// Description of the property related to NotUsedTextColor.
        /// </summary>
        public const string DescriptionNotUsedTextColor = "DescriptionNotUsedTextColor";

        /// <summary>
        /// Name of the category related to the action Look And Feel.
        /// </summary>
        public const string CategoryLookAndFeelGridColor = "CategoryLookAndFeelGridColor";

        /// <summary>
        /// Name of the category related to the action Behavior Options.
        /// </summary>
        public const string CategoryBehaviorOptions = "CategoryBehaviorOptions";

        /// <summary>
        /// Initialize the collection.
        /// </summary>
        public CrossReferenceBrowserConstant()
        {
        }

        /// <summary>
        /// Override the default <see cref="DescriptionAttribute"/> with one that has the ability to load string from resources files.
        /// </summary>
        [AttributeUsage(AttributeTargets.All)]
        public sealed class DescriptionAttribute : System.ComponentModel.DescriptionAttribute
        {
            /// <summary>
            /// Indicates if the description is loaded from resources or not.
            /// </summary>
            private bool _replaced = false;

            /// <summary>
            /// Initialize the <see cref="DescriptionAttribute"/>.
            /// </summary>
            /// <param name="description">Content of the description attribute.</param>
            public DescriptionAttribute(string description)
                : base(description)
            {
            }

            /// <summary>
            /// Gets the description, loaded from resources files on first access.
            /// </summary>
            public override string Description
            {
                get
                {
                    // The lookup runs at most once per attribute instance. The culture is fixed at
                    // first access, so a later change of CurrentUICulture is not reflected in an
                    // attribute that has already been read.
                    if (!_replaced)
                    {
                        // The flag is set before the lookup. If GetString throws, later reads do
                        // not retry and return the unchanged key text.
                        _replaced = true;
                        // The text passed to the constructor is used as the resource key, not as
                        // display text, so it must match a name in the CrossReferenceBrowser
                        // resources, such as the DescriptionSearchHighlightColor constant. If the
                        // key is missing, GetString returns null and that null replaces the key,
                        // so the grid shows no description.
                        DescriptionValue = CrossReferenceBrowser.ResourceManager.GetString(base.Description, CultureInfo.CurrentUICulture);
                    }
                    // After the first access, base.Description returns the value stored in
                    // DescriptionValue, which is the localized text or null.
                    return base.Description;
                }
            }
        }

        /// <summary>
        /// Override the default <see cref="DisplayNameAttribute"/> with one that has the ability to load string from resources files.
        /// </summary>
        [AttributeUsage(AttributeTargets.All)]
        public sealed class DisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
        {
            /// <summary>
            /// Indicates if the <see cref="DisplayNameAttribute"/> is loaded from resources or not.
            /// </summary>
            private bool _replaced = false;

            /// <summary>
            /// Initialize the <see cref="DisplayNameAttribute"/>.
            /// </summary>
            /// <param name="displayName">Content of the <see cref="DisplayNameAttribute"/> attribute.</param>
            public DisplayNameAttribute(string displayName)
                : base(displayName)
            {
            }

            /// <summary>
            /// Gets the display name, loaded from resources files on first access.
            /// </summary>
            public override string DisplayName
            {
                get
                {
                    // The lookup runs once per attribute instance, so the UI culture current at
                    // first read stays in effect for the rest of that instance's life.
                    if (!_replaced)
                    {
                        // The flag is set before the lookup, so an exception from GetString is not
                        // retried and later reads return the raw key.
                        _replaced = true;
                        // The constructor argument is a resource key, such as the
                        // NameSearchHighlightColor constant, not the shown text. If the key is
                        // missing, DisplayNameValue becomes null and the grid falls back to
                        // whatever it shows for a null name.
                        DisplayNameValue = CrossReferenceBrowser.ResourceManager.GetString(base.DisplayName, CultureInfo.CurrentUICulture);
                    }
                    // This returns DisplayNameValue, which now holds the localized text.
                    return base.DisplayName;
                }
            }
        }

        /// <summary>
        /// Override the default <see cref="CategoryAttribute"/> with one that has the ability to load string from resources files.
        /// </summary>
        [AttributeUsage(AttributeTargets.All)]
        public sealed class CategoryAttribute : System.ComponentModel.CategoryAttribute
        {
            /// <summary>
            /// Initialize the <see cref="CategoryAttribute"/>.
            /// </summary>
            /// <param name="category">Content of the <see cref="CategoryAttribute"/> attribute.</param>
            public CategoryAttribute(string category)
                : base(category)
            {
            }

            /// <summary>
            /// Load the content of a category from resources files.
            /// </summary>
            /// <param name="value">Value of the localized category.</param>
            /// <returns>The localized category text.</returns>
            protected override string GetLocalizedString(string value)
            {
                // The base CategoryAttribute calls this once and caches the result. When this
                // returns null for an unknown key, the base keeps the original text, so a missing
                // category key shows the key itself rather than nothing. Like the other
                // attributes, this reads CurrentUICulture rather than
                // CrossReferenceBrowser.Culture.
                return CrossReferenceBrowser.ResourceManager.GetString(value, CultureInfo.CurrentUICulture);
            }
        }
    }
}
