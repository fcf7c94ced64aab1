/*
 * Collects file extensions, file name prefixes, infixes and suffixes, whole file names and
 * wildcard patterns as string constants. The whole names and patterns are concatenations of the
 * smaller parts, which the compiler folds into single literals, so changing a part changes every
 * name built from it. Being const, the values are copied into any assembly that references them,
 * which must be rebuilt to see a change.
 */
namespace ZalveLia.ObviFen
{
   public class Isa5Constants
   {
      #region properties

      public const string FileExtensionMdb = ".mdb";
      public const string FileExtensionStf = ".stf";
      public const string FileExtensionAin = ".ain";
      public const string FileExtensionErr = ".err";
      public const string FileExtensionExo = ".exo";
      public const string FileExtensionAst = ".ast";
      public const string FileExtensionSfc = ".sfc";
      public const string FileExtensionStp = ".stp";
      public const string FileExtensionFmo = ".fmo";
      public const string FileExtensionIc = ".ic";
      public const string FileExtensionIcs = ".ics";
      public const string FileExtensionIct = ".ict";
      public const string FileExtensionIcp = ".icp";
      public const string FileExtensionMap = ".map";
      public const string FileExtensionLst = ".lst";
      public const string FileExtensionMtc = ".mtc";
      public const string FileExtensionMws = ".mws";
      public const string FileExtensionC = ".c";
      public const string FileExtensionH = ".h";
      public const string FileExtensionXtc = ".xtc";
      public const string FileExtensionTtc = ".ttc";
      public const string FileExtensionXcc = ".xcc";
      public const string FileExtensionTcc = ".tcc";
      public const string FileExtensionXws = ".xws";
      public const string FileExtensionTws = ".tws";
      public const string FileExtensionIpa = ".ipa";
      public const string FileExtensionRtc = ".rtc";
      public const string FileExtensionRcc = ".rcc";
      public const string FileExtensionRws = ".rws";
      public const string FileExtensionTxt = ".txt";
      public const string FileExtensionDop = ".dop";
      public const string FileExtensionUnc = ".unc";
      /// <summary>
      /// A single extension that contains an underscore; appended to a base name it gives, for
      /// example, "Appli.unc_rcc".
      /// </summary>
      public const string FileExtensionUncRcc = ".unc_rcc";
      /// <summary>
      /// Unlike every other extension here it is upper case and has an underscore after the dot, so
      /// a case-sensitive comparison will not match "._st".
      /// </summary>
      public const string FileExtensionSt = "._ST";
      public const string FileExtensionBrw = ".brw";

      public const string FileNamePrefixCompile = "Compile";
      public const string FileNamePrefixConf = "Conf";
      public const string FileNamePrefixIds = "IDS";
      public const string FileNamePrefixIsp = "ISP";
      public const string FileNameInfixPou = "_Pou_";
      /// <summary>
      /// Two underscores; FileNameSuffixPousToDuplicate starts with the same two characters.
      /// </summary>
      public const string FileNameInfixForDuplicatedPou = "__";
      
      public const string FileNameSuffix01 = "01";
      public const string FileNameSuffix03 = "03";
      public const string FileNameSuffixConf = "_Conf";
      public const string FileNameSuffixConstants = "_Constants";
      public const string FileNameSuffixDwl = "_Dwl";
      public const string FileNameSuffixDwlOrder = "_DwlOrder";
      public const string FileNameSuffixLinkInfo = "_LinkInfo";
      public const string FileNameSuffixMdfLinkReport = "_MdfLinkReport";
      public const string FileNameSuffixMdfUpdate = "_MdfUpdate";
      public const string FileNameSuffixNetworkConf = "_NetworkConf";
      public const string FileNameSuffixPousToDuplicate = "__POUsToDuplicate";
      public const string FileNameSuffixSymbolsComplement = "_SymbolsComplement";
      public const string FileNameSuffixSymbolsDebug = "_SymbolsDebug";
      public const string FileNameSuffixSymbolsTarget = "_SymbolsTarget";
      public const string FileNameSuffixTc = "_TC";
      public const string FileNameSuffixWs = "_WS";

      public const string FileNamePrjLibrary = "PrjLibrary";
      public const string FileNameAppli = "Appli";
      public const string FileNameBinding = "Binding";
      public const string FileNameConf = "Conf";
      public const string FileNameCnvFct = "CnvFct";
      public const string FileNameDwlOrder = "DwlOrder";
      public const string FileNameGlobalVariable = "GlobalVariable";
      public const string FileNameHeader = "Header";
      public const string FileNameHierarchy = "Hierarchy";
      public const string FileNameIo = "IO";
      public const string FileNameMdfConf = "MdfConf";
      public const string FileNameNetworkConf = "NetworkConf";
      /// <summary>
      /// Folds to "PrjLibrary.mdb"; the two below give "Appli.c" and "Appli.h".
      /// </summary>
      public const string FullFileNamePrjLibraryMdb =FileNamePrjLibrary+FileExtensionMdb;
      public const string FullFileNameAppliC = FileNameAppli + FileExtensionC;
      public const string FullFileNameAppliH = FileNameAppli + FileExtensionH;
      /// <summary>
      /// With the next two lines this gives "Compile.ic", "Compile.ict" and "Compile.ics".
      /// </summary>
      public const string FullFileNameCompileIc = FileNamePrefixCompile + FileExtensionIc;
      public const string FullFileNameCompileIct = FileNamePrefixCompile + FileExtensionIct;
      public const string FullFileNameCompileIcs = FileNamePrefixCompile + FileExtensionIcs;
      /// <summary>
      /// Gives "Conf.mtc"; FileNamePrefixConf and FileNameConf hold the same text, so either would
      /// produce it.
      /// </summary>
      public const string FullFileNameConfMtc = FileNamePrefixConf + FileExtensionMtc;
      /// <summary>
      /// The ".cnf" extension is written inline here and for ResPar below, giving "DefProg.cnf".
      /// </summary>
      public const string FullFileNameDefProgCnf = "DefProg" + ".cnf";
      public const string FullFileNameFbsInputsAssignationIpa = "FBS_INPUTS_ASSIGNATION" + FileExtensionIpa;
      public const string FullFileNameISPffe0d = "ISPffe0d";
      public const string FullFileNameResParCnf = "ResPar" + ".cnf";
      /// <summary>
      /// Gives "Compile.ini", again with the extension written inline.
      /// </summary>
      public const string FullFileNameCompileIni = FileNamePrefixCompile + ".ini";
      /// <summary>
      /// Folds to "IDS???03"; when the text is read as a file search pattern, each '?' is a
      /// wildcard for one character position.
      /// </summary>
      public const string FilePatternIDSxxx03 = FileNamePrefixIds + "???" + FileNameSuffix03;
      /// <summary>
      /// Folds to "*_IDS???03": the leading '*' admits any text before "_IDS", unlike the pattern
      /// above, which must start with IDS.
      /// </summary>
      public const string FilePatternIDSxxx03ForUpload = "*_IDS???"+FileNameSuffix03;
      /// <summary>
      /// This and the next pattern are "ISP???01" and "ISP???03", differing only in the final two
      /// digits.
      /// </summary>
      public const string FilePatternISPxxx01 = FileNamePrefixIsp + "???" + FileNameSuffix01;
      public const string FilePatternISPxxx03 = FileNamePrefixIsp + "???" + FileNameSuffix03;
      public const string DirectoryNameForIec61499Applications = "DATA_IEC61499";
      public const string DirectoryNameForDttFiles = "DTT";
      #endregion
   }
}
