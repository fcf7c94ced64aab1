namespace ZalveLia.ObviFen.Grammars.SfcLanguageContainerParser
{
    /// <summary>
    /// Enumeration of these symbols.
    /// </summary>
    internal enum Isa5SfcSymbolType
    {
        /// <summary>
        /// SFC element symbol
        /// </summary>
        SYMB_ELT = 1,

        /// <summary>
        /// SFC step symbol
        /// </summary>
        SYMB_STP = 2,

        /// <summary>
        /// SFC transition symbol
        /// </summary>
        SYMB_TRS = 3,

        /// <summary>
        /// SFC branch link symbol
        /// </summary>
        SYMB_LNK = 4,

        /// <summary>
        /// SFC convergence symbol
        /// </summary>
        SYMB_ANDCONV = 5,

        /// <summary>
        /// SFC andDivergence
        /// </summary>
        SYMB_ANDDIV = 6,

        /// <summary>
        /// SFC orDivergence
        /// </summary>
        SYMB_ORDIV = 7,

        /// <summary>
        /// SFC orConvergence
        /// </summary>
        SYMB_ORCONV = 8
    }
}
