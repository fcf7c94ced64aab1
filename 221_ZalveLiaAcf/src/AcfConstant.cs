namespace ZalveLia.Acf
{
    /// <summary>
    /// Well-Known constants in ACF
    /// </summary>
    public static class AcfConstant
    {
        /// <summary>
        /// Well-Known enable input name
        /// </summary>
        public const string EN = "EN";
        /// <summary>
        /// Well-Known enable output name
        /// </summary>
        public const string ENO = "ENO";
    }
}
