namespace ZalveLia.Workbench.Globalization {
        using System;
        using System.ComponentModel;
        using System.Linq;
        using System.Text;
        using System.Globalization;

    /// <summary>
    /// The constants are spelled exactly like the matching DocGen resource keys, so renaming one
    /// side without the other breaks the pairing.
    /// </summary>
    public class DocGenConstant {

        /// <summary>
        /// The text passed in is a resource key in DocGen, not display text; the localized string
        /// is fetched on first read.
        /// </summary>
        [global::System.AttributeUsage(AttributeTargets.All)]
        public sealed class DisplayNameAttribute : System.ComponentModel.DisplayNameAttribute {
            private bool _replaced;

            public DisplayNameAttribute(string displayName)
                : base(displayName) {
            }

            public override string DisplayName {
                get {
                    // The lookup runs only once; the culture current at first read stays fixed for
                    // this attribute instance, even if the UI culture changes later.
                    if (!_replaced) {
                        _replaced = true;
                        // If the key is missing, GetString returns null, so DisplayName becomes
                        // null from then on.
                        this.DisplayNameValue = DocGen.ResourceManager.GetString(base.DisplayName
                            , System.Globalization.CultureInfo.CurrentUICulture);
                    }
                    return base.DisplayName;
                }
            }
        }

        /// <summary>
        /// Use for DrawSetting.xml
        /// </summary>
        public const string FitToPage = "FitToPage";

        /// <summary>
        /// Use for DrawSetting.xml
        /// </summary>
        public const string Custom = "Custom";

        /// <summary>
        /// Use for DrawSetting.xml
        /// </summary>
        public const string None = "None";

        /// <summary>
        /// Use for DrawSetting.xml
        /// </summary>
        public const string OnlyBookmarked = "OnlyBookmarked";

        /// <summary>
        /// Use for DrawSetting.xml
        /// </summary>
        public const string CrossReference = "CrossReference";

        /// <summary>
        /// Use for DrawSetting.xml
        /// </summary>
        public const string Hyperlink = "Hyperlink";

        /// <summary>
        /// Use for DrawSetting.xml
        /// </summary>
        public const string DoubleSlash = "DoubleSlash";

        /// <summary>
        /// Use for DrawSetting.xml
        /// </summary>
        public const string SlashStar = "SlashStar";

        /// <summary>
        /// Use for DrawSetting.xml
        /// </summary>
        public const string Parentheses = "Parentheses";
    }
}
