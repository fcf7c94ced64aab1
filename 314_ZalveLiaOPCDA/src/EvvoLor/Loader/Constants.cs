namespace EvvoLor.Loader
{
    internal static class Constants
    {
    // ==============================================================================
    // various pathes to files
    /// <summary>
    /// Network configuration file
    /// </summary>
    public const string PTH_NWCONF = "NetworkConf.xtc";
    /// <summary>
    /// Network configuration file for CPU
    /// </summary>
    public const string PTH_NWCONF_C = "NetworkConf.xcc";


    /// <summary>
    /// Network configuration file for simulator
    /// </summary>
    public const string PTH_NWCONFSIM = "NetworkConf.xws";

    /// <summary>
    /// Symbol table file
    /// </summary>
    public const string PTH_SYBTABLE = "_SymbolsDebug.xtc";

    /// <summary>
    /// Symbol table file
    /// </summary>
    public const string PTH_SYBTABLESIM = "_SymbolsDebug.xws";

    /// <summary>
    /// Symbol table file
    /// </summary>
    public const string PTH_SYBTABLE_C = "_SymbolsDebug.xcc";

    /// <summary>
    /// Complement to the symbol table file used in Simulator mode
    /// </summary>
    public const string PTH_COMPSYBTABLE = "_SymbolsComplement.ttc";

    /// <summary>
    /// Complement to the symbol table file used in Simulator mode
    /// </summary>
    public const string PTH_COMPSYBTABLESIM = "_SymbolsComplement.tws";

    // symbol table sections
    public const string TX_SECTION_MAIN = "[MAIN]";
    /// <summary>
    /// These headers match the SymbolTableSection members MAIN, POU, TYPE and VARIABLE, including
    /// the brackets.
    /// </summary>
    public const string TX_SECTION_POU = "[POU]";
    public const string TX_SECTION_TYPE = "[TYPE]";
    public const string TX_SECTION_VAR = "[VARIABLE]";

    // mono project takes first found resource
    public const string MonoProjectName = "Root";

    // variable conventions
    public const string PhysicalVar = "__PHY_";

    /// <summary>
    /// Each name prefix also has a lowercase copy, so that names can be matched without regard to
    /// case.
    /// </summary>
    public const string DRVVar = "_IO_";

    public const string DRVVar_LOWER = "_io_";

    /// <summary>
    /// This prefix is also the start of the monitoring array name, so the array name has to be
    /// checked first to tell the two apart.
    /// </summary>
    public const string MonitoringVar = "__MO_";

    public const string MonitoringVar_LOWER = "__mo_";

    /// <summary>
    /// Every monitoring array name starts with the monitoring variable prefix, so order the checks
    /// with the array name first.
    /// </summary>
    public const string MonitoringArray = "__MO_BPARAM";

    public const string MonitoringArray_LOWER = "__mo_bparam";

    // point to reference deleted variable which don't appear in the debug table
    public const string DeletedVar = "__DEL__";

    public const string DeletedVar_LOWER = "__del__";

    /// <summary>
    /// These prefixes mark symbols for internal use rather than ordinary user variables.
    /// </summary>
    public const string FakeCFBVar = "__FAKECFB_";

    public const string FakeCFBVar_LOWER = "__fakecfb_";

    public const string SystemVar = "__SYSVA_";

    public const string SystemVar_LOWER = "__sysva_";

    /// <summary>
    /// The SFC names are suffixes, so they are matched at the end of a name, not the start.
    /// </summary>
    public const string SfcStepVar = "_STEP_TYPE";

    public const string SfcStepVar_LOWER = "_step_type";

    public const string SfcTransitionVar = "_TRANSITION_TYPE";

    public const string SfcTransitionVar_LOWER = "_transition_type";

    /// <summary>
    /// This marks the last virtual address entry in the symbol table.
    /// </summary>
    public const string LastVA = "__LASTVA";

    public const string LastVA_LOWER = "__lastva";

    // POU.language value added for C code reccored in modef.ind
    public const uint POU_LANGUAGE_C = 2;
    }
}
