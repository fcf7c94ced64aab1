namespace ZalveLia.Acf.Aam.Util.Option
{
    /// <summary>
    /// One display format of online values: the numeric base and the .NET format string (for
    /// example 16 and "X", or 10 and "F2").
    /// </summary>
    public class FormatOption
    {
        public FormatOption()
            : this(10, string.Empty)
        {
        }

        public FormatOption(int baseNumber, string formatString)
        {
            Base = baseNumber;
            FormatString = formatString;
        }

        /// <summary>
        /// A copy of <paramref name="other"/>, so changing it leaves the original as it was.
        /// </summary>
        public FormatOption(FormatOption other)
            : this(other.Base, other.FormatString)
        {
        }

        public int Base { get; set; }

        public string FormatString { get; set; }
    }
}
