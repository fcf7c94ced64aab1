namespace ZalveLia.ObviFen.Grammars.SfcLanguageContainerParser
{
    /// <summary>
    /// Enumeration of these symbols.
    /// </summary>
    internal enum Isa5SfcSymbolType
    {
        /// <summary>
        /// No symbol: a link end whose type token is missing
        /// </summary>
        SYMB_NULL = 0,

        /// <summary>
        /// Not a symbol: what an unknown sequence qualifier gives, equal to no link end type
        /// </summary>
        SYMB_ERROR = -1,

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
