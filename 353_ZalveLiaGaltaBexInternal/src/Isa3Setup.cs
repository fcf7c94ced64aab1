/*
 * Holds shared constants: text markers, #info header strings, comment key names, default POU
 * names, FBD conversion factors and the legacy workbench identity. It also holds regexes over POU
 * body text, each built once when the class loads from the pattern constant beside it.
 */
namespace ZalveLia.GaltaBex.Internal
{
   using System;
   using System.Runtime.InteropServices;
   using System.Text.RegularExpressions;

   public static class Isa3Setup
   {
      #region fields
      public const string Name = "CAM ZalveLia 3";

      public const int MaxCodeLineLength = 4096;

      public const string Combinatory = @"#combinatory";

      public const string Bof = @"BOF";

      public const string Eof = @"EOF";

      public const string InfoInline = @"#info=INLINE";

      public const string InfoIl = @"#info=IL";

      public const string InfoLd = @"#info=LDEDIT";

      public const string InfoLdReferences = @"#info=LDXREF";

      public const string InfoFbd = @"#info=WSED1EDT-2";

      public const string InfoFbdLinks = @"#info=EDLinks";

      public const string InfoSfc = @"#info=WSGE1EDT";

      public const string EndInfo = @"#endinfo";

      public const string CommentRootKeyName = @"Ident";

      public const string PouCommentRootKeyName = @"PrgCom";

      public const string CommentKeyName = @"Comment";

      public const string UserFunctionBlockDefaultName = @"FB";

      public const string UserFunctionDefaultName = @"FCT";

      public const int LineFBDConversionFactor = 12;

      public const int ColumnFBDConversionFactor = 16;

      /// <summary>
      /// LegacyWorkbenchName repeats this version string, so the two must be changed together.
      /// </summary>
      public const string LegacyWorkbenchVersion = @"3.55.5";

      public const string LegacyWorkbenchName = @"ZalveLia 3.55.5";

      /// <summary>
      /// Matches (*, then either one star or a run of star-free characters, then *). For example (*
      /// x *) and (**) match, but (* a*b *) does not.
      /// </summary>
      public const string PouBodyCommentPattern = @"\(\*(\*|[^\*]+)?\*\)";

      public static readonly Regex PouBodyCommentScanner = new Regex(PouBodyCommentPattern);

      /// <summary>
      /// Matches one or more groups of exactly three adjacent comments, each group optionally
      /// trailed by spaces, commas or tabs. For example, (*a*) (*b*) (*c*), counts as one group.
      /// </summary>
      public const string PouBodyLdCallParamsPattern = @"(((\(\*(\*|[^\*]+)?\*\)[ \t]*){3})[ ,\t]*)+";

      public static readonly Regex PouBodyLdCallParamsScanner = new Regex(PouBodyLdCallParamsPattern);

      /// <summary>
      /// Captures a word, then an [n,m] integer pair with no spaces, then optionally two comments
      /// and a parenthesised comment list. For example, LD [2,5] (*a*) (*b*) ((*p*), (*q*)) matches
      /// whole.
      /// </summary>
      public const string PouBodyLdMnemonicPattern = @"(\w+)[ \t]*(\[\d+,\d+\])([ \t]*\(\*(\*|[^\*]+)?\*\)[ \t]*\(\*(\*|[^\*]+)?\*\)([ \t]*\([ \t]*(\(\*(\*|[^\*]+)?\*\)[ ,;\t]*)+\))?)?";

      public static readonly Regex PouBodyLdMnemonicScanner = new Regex(PouBodyLdMnemonicPattern);

      public const string GenerateDebugInfoPropertyName = @"CAM3GenerateDebugInfo";

      public const string DefaultFunctionBlockOutputName = @"Q";

      public const string UserNetworkSettingsFactory = "Isa3UserNetworkSettingsFactory";

      /// <summary>
      /// Define hidden file
      /// </summary>
      public const string HiddenFileTypeId = "cb66cc9b-2632-4644-afa5-68d52625244f";

      /// <summary>
      /// Define hidden file guid
      /// </summary>
      public static readonly Guid HiddenFileTypeGuid = new System.Guid(Isa3Setup.HiddenFileTypeId);
      #endregion fields
   }
}
