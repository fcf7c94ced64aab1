namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// A singleton that export all UI variables which are used in SLE module.
    /// </summary>
    public static class EditorStyleConsts
    {
        /// <summary>
        /// Green color
        /// </summary>
        public const string GreenColor = "#4ED762";
        /// <summary>
        /// Blue color
        /// </summary>
        public const string BlueColor = "#007DFF";
        /// <summary>
        /// White color
        /// </summary>
        public const string WhiteColor = "White";
        /// <summary>
        /// Black color
        /// </summary>
        public const string BlackColor = "Black";
        /// <summary>
        /// Red color
        /// </summary>
        public const string RedColor = "#FF3C32";
        /// <summary>
        /// Transparent
        /// </summary>
        public const string TransparentColor = "Transparent";

        /// <summary>
        /// White-gray color
        /// </summary>
        public const string WhiteGrayColor = "#E3E3E3";

        /// <summary>
        /// Light-gray color
        /// </summary>
        public const string LightGrayColor = "#D2D2D2";

        /// <summary>
        /// Medium-gray color
        /// </summary>
        public const string MediumGrayColor = "#C3C3C3";

        /// <summary>
        /// Dark-gray color
        /// </summary>
        public const string DarkGrayColor = "#787878";

        /// <summary>
        /// Light-blue color
        /// </summary>
        public const string LightBlueColor = "#8EB4E3";

        /// <summary>
        /// Dark-blue color
        /// </summary>
        public const string DarkBlueColor = "#3174C5";

        /// <summary>
        /// Font
        /// </summary>
        public const string FontFamilyName = "Segoe UI";
        /// <summary>
        /// Font Size
        /// </summary>
        public const int PinLabelFontSize = 10;
    }
}
