using System.Text.RegularExpressions;

namespace ZalveLia.MLConverter
{
  public static class MicroLogixConverterRegularExpressions
  {
    #region MicroLogixVariable
    /// <summary>
    /// Groups in order: optional '#', file type letter, file number, ':', word, '.', member, '/',
    /// bit. For example, "N7:0/3" gives N, 7, word 0, bit 3.
    /// </summary>
    public static readonly Regex Variable = new Regex(@"^([#]?)([OISBTCRNQU])([0-9]*)(?:(:)([0-9]+)([\.]?)([A-Z0-9]*))?(?:([/])([A-Z0-9]+))?$");


    /// <summary>
    /// Same layout as Variable for the multi-letter file types; the member may carry one "[n]"
    /// index.
    /// </summary>
    public static readonly Regex VariableNewLogix = new Regex(@"^([#]?)(F|PD|ST|L|A|MG|PLS|RI|RIX)([0-9]*)(?:(:)([0-9]+)([\.]?)((?:[a-zA-Z0-9]*)(?:\[[0-9]+\])?))?(?:([/])([a-zA-Z0-9]+))?$");

    /// <summary>
    /// Matches tokens that IndirectAddressing has prefixed with IndirectAddressFlag.
    /// </summary>
    public static readonly Regex VariableIndirectAddressing = new Regex(@"^IndAddr_(([a-z_A-Z0-9]+)|(/)|(:)|(\[)|(\.)|(\]))+$");
    /// <summary>
    /// Matches tokens that IgnoreFile has prefixed with UnsupportFunctionFlag.
    /// </summary>
    public static readonly Regex VariableUnsupportFile = new Regex(@"^UnsFunc_(([a-z_A-Z0-9]+)|(/)|(:)|(\.)|(\[)|(\]))+$");
    public static readonly Regex VariableRoot = new Regex(@"^(O|I|S|B|T|C|R|N|Q|U|F|PD|ST|L|A|MG|PLS|RI|RIX)([0-9]*)$");

    /* pattern for slc file: #PLEN3:6.LEN
     *                       ST10:0.LEN
     * pattern for ccw file: ILEN3_6.LEN -> exception #
     *                       ST10_0_LEN
     */
    private static string stringLenMlReg = @"^#?(ST[0-9]+:[0-9]+)(\.)(LEN)$";
    private static string stringLenCcwReg = @"^ST[0-9]+_[0-9]+_LEN$";
    /// <summary>
    /// Accepts either the source form "ST10:0.LEN" or the converted form "ST10_0_LEN".
    /// </summary>
    private static readonly string StringLenReg = stringLenMlReg + "|" + stringLenCcwReg;

    /* pattern for slc file: #ST10:0.DATA[0]
     *                       ST11:0.DATA[0]
     * pattern for ccw file: #ST10_0_DATA_0
     *                       ST10_0_DATA_0
     */
    private static string stringDataMlReg = @"^#?ST[0-9]+:(.*)(\.)((DATA)\[[0-9]+\])$";
    private static string stringDataCcwReg = @"^ST[0-9]+_[0-9]+_(DATA_[0-9]+)$";
    /// <summary>
    /// Accepts "ST10:0.DATA[0]" in source form or "ST10_0_DATA_0" in converted form.
    /// </summary>
    private static readonly string StringDataReg = stringDataMlReg + "|" + stringDataCcwReg;

    /* this regular expression is use to identify a string variale
     */
    private static readonly string StringSpecial = StringLenReg + "|" + StringDataReg;

    public static readonly Regex VariableMlDoc = new Regex(@"^ST[0-9]+:[0-9]+\.[0-9]+$");

    public static readonly Regex VariablestringLenMlReg = new Regex(stringLenMlReg);

    public static readonly Regex VariableStringLenReg = new Regex(StringLenReg);
    public static readonly Regex VariableStringDataReg = new Regex(StringDataReg);
    public static readonly Regex VariableSpecialString = new Regex(StringSpecial);
    /// <summary>
    /// Not anchored and not readonly, so it matches "LAD" plus digits anywhere in the text.
    /// </summary>
    public static Regex VariableUdfNameReg = new Regex(@"LAD[0-9]+");

    /* pattern for RUNG41-57111 and  the rung import from ERP
     * a number of XML projects were created with incorrect format for "COMMENT RUNG"
     * to avoid problems with those files we do not use the contents of COMMENT RUNGxCxCx
     * example:
     * RUNG410000613-0000029
     */
    public static readonly Regex RegexRungInCommentErp = new Regex(@"(?:RUNG)([0-9]+)(?:[-])([0-9]+)");
    #endregion

    #region CommentEas
    /*
     * patter for merging comment file: DFILE:5
     */
    public static readonly Regex CommentEasDfile = new Regex(@"^(?:DFILE:)([0-9]+)$");
    /// <summary>
    /// Matches "PFILE:n" and captures n.
    /// </summary>
    public static readonly Regex CommentEasPfile = new Regex(@"^(?:PFILE)(?:[:])([0-9]+)$");

    /// <summary>
    /// A name is a letter or an underscore plus alphanumeric to start. After that, every underscore
    /// must be followed by an alphanumeric, so "__" and a trailing "_" fail.
    /// </summary>
    public static readonly Regex SymbolName = new Regex(@"^(_[a-zA-Z0-9]|[a-zA-Z])(_[a-zA-Z0-9]+|[a-zA-Z0-9]+)*$");

    public static readonly Regex Alphabetic = new Regex("([a-zA-Z])+");

    public static readonly Regex AlphaNumeric = new Regex("([a-zA-Z0-9])+");

    #endregion
  }
}
