namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// Bit access into an ANY_BIT variable (MyWord.3): 096 names such a member with a dot after
    /// its parent's name.
    /// </summary>
    public static class AcfAnyBitAccessUtility
    {
        /// <summary>
        /// True when the variable is a bit of its parent variable, whose type is a bit string.
        /// </summary>
        public static bool IsBitField(IAcfVariable variable)
        {
            var parent = variable == null ? null : variable.Parent as IAcfVariable;
            if (parent == null || parent.DataType == null)
            {
                return false;
            }
            switch (parent.DataType.StandardDataType)
            {
                case AcfStandardDataType.Byte:
                case AcfStandardDataType.Word:
                case AcfStandardDataType.DWord:
                case AcfStandardDataType.LWord:
                case AcfStandardDataType.AnyBit:
                    return true;
                default:
                    return false;
            }
        }
    }
}
