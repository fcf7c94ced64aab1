namespace JALROTIX.CommonLibrary
{
    /// <summary>
    /// The values a memory tag's initial value is reset to when its type changes (false, empty
    /// text, 0), and the empty error text of a tag row.
    /// </summary>
    public static class PvcTagNameCst
    {
        public const bool BoolConstantFalse = false;
        public const string StrConstEmpty = "";
        public const long UnsSigConstantZero = 0;
        public const string stringEmpty = "";
    }
}
