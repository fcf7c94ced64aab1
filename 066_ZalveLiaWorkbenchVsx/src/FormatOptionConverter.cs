/*
 * Maps number-display options between three forms: the localized text shown to the user, the
 * string stored in the registry, and the FormatOption used to format values. A single static table
 * holds all three forms in each row. Every lookup scans that table from the top and uses the first
 * match. The three small converter classes wrap the text lookup and substitute a fallback text
 * when the registry value is unknown. The FormatOption lookups fall back to a decimal, "G" or "R"
 * format when nothing matches or the matching row carries no FormatOption.
 */
using System;

using ZalveLia.Acf.Aam.Util.Option;

namespace ZalveLia.Workbench.Vsx
{
  public class FormatIntegerOptionConverter
  {
    /// <summary>
    /// Returns the localized text for an integer display option. A null, empty or unrecognized
    /// value yields the decimal display text, so "16" gives the hexadecimal text and "abc" gives
    /// the decimal text.
    /// </summary>
    public static string ToGlobalizedText (string registryValue)
    {
      var localizedText = FormatOptionConverter.ToGlobalizedText (registryValue);
      if (string.IsNullOrEmpty (localizedText))
      {
        localizedText = ZalveLia.Workbench.Globalization.Common.OptionIntegerDisplay_Decimal;
      }
      return localizedText;
    }
  }
  public class FormatRealOptionConverter
  {
    public static string ToGlobalizedText (string registryValue)
    {
      // Any value without a matching row, including null, falls back to the text of the "Default"
      // real row, OptionRealDisplay_0.
      var localizedText = FormatOptionConverter.ToGlobalizedText (registryValue);
      if (string.IsNullOrEmpty (localizedText))
      {
        localizedText = ZalveLia.Workbench.Globalization.Common.OptionRealDisplay_0;
      }
      return localizedText;
    }
  }
  public class FormatLRealOptionConverter
  {
    public static string ToGlobalizedText (string registryValue)
    {
      // The LReal rows have no default row of their own, so an unknown value falls back to the
      // same OptionRealDisplay_0 text that the real converter uses.
      var localizedText = FormatOptionConverter.ToGlobalizedText (registryValue);
      if (string.IsNullOrEmpty (localizedText))
      {
        localizedText = ZalveLia.Workbench.Globalization.Common.OptionRealDisplay_0;
      }
      return localizedText;
    }
  }
  public class FormatOptionConverter
  {
    #region Public
    /// <summary>
    /// Scans the table for the first row whose registry value matches exactly under the invariant
    /// culture. It returns an empty string when no row matches or registryValue is null, because
    /// Equals with a null argument is false.
    /// </summary>
    public static string ToGlobalizedText (string registryValue)
    {
      string localizedText = string.Empty;
      foreach (var definition in OptionLocalizedToRegistryDefinition)
      {
        if (definition.Item2.Equals (registryValue, System.StringComparison.InvariantCulture))
        {
          localizedText = definition.Item1;
          break;
        }
      }
      return localizedText;
    }
    /// <summary>
    /// Reverse lookup from the localized text to the registry string. Unlike the other lookups, it
    /// compares with plain ordinal Equals. Unknown or null text yields an empty string.
    /// </summary>
    public static string ToRegistryValue (string globalizedText)
    {
      string registryValue = string.Empty;
      foreach (var definition in OptionLocalizedToRegistryDefinition)
      {
        if (definition.Item1.Equals (globalizedText))
        {
          registryValue = definition.Item2;
          break;
        }
      }
      return registryValue;
    }
    /// <summary>
    /// An unknown value, or a row without a FormatOption, returns the shared static
    /// OptionDefaultDecimal instance itself. A successful lookup returns a newly constructed
    /// object.
    /// </summary>
    public static FormatOption ToIntegerFormatProvider (string registryOption)
    {
      FormatOption formatOption = FindFormatOption (registryOption);
      if (formatOption == null)
      {
        formatOption = OptionDefaultDecimal;
      }
      return formatOption;
    }
    /// <summary>
    /// The "Default" row has a null FormatOption, so both "Default" and unknown values end up here
    /// with a new option whose FormatString is "G".
    /// </summary>
    public static FormatOption ToRealFormatProvider (string registryOption)
    {
      FormatOption formatOption = FindFormatOption (registryOption);
      if (formatOption == null)
      {
        formatOption = new FormatOption ();
        formatOption.FormatString = OptionDefaultRealFormater;
      }
      return formatOption;
    }
    /// <summary>
    /// Same fallback as the real case, but the format string is "R", so "Default" maps to "R" here.
    /// </summary>
    public static FormatOption ToLRealFormatProvider (string registryOption)
    {
      FormatOption formatOption = FindFormatOption (registryOption);
      if (formatOption == null)
      {
        formatOption = new FormatOption ();
        formatOption.FormatString = OptionDefaultLrealFormater;
      }
      return formatOption;
    }
    #endregion

    #region Private
    /// <summary>
    /// Registry key of the row whose FormatOption is null. Lookups for this key always reach the
    /// format fallbacks.
    /// </summary>
    const string OptionRegistryDefault = "Default";
    const string OptionDefaultRealFormater = "G";
    const string OptionDefaultLrealFormater = "R";
    /// <summary>
    /// This field must stay above OptionLocalizedToRegistryDefinition. Static initializers run in
    /// textual order, and the "10" row reads this field while the table is built; if the order were
    /// swapped, that row would hold null.
    /// </summary>
    static readonly FormatOption OptionDefaultDecimal = new FormatOption(10, "F0");

    /// <summary>
    /// Returns null in two cases: no row matches, or the first matching row has no FormatOption
    /// (the "Default", "Bool", "Bit" and "Mixed" rows). Otherwise it builds a new FormatOption from
    /// the row's entry, so the table entry is never handed out directly.
    /// </summary>
    static FormatOption FindFormatOption (string registryOption)
    {
      FormatOption formatOption = null;
      foreach (var definition in OptionLocalizedToRegistryDefinition)
      {
        if (definition.Item2.Equals (registryOption, System.StringComparison.InvariantCulture))
        {
          if (definition.Item3 == null)
          {
            break;
          }
          formatOption = new FormatOption (definition.Item3);
          break;
        }
      }
      return formatOption;
    }
    /// <summary>
    /// Each row holds the localized text, the registry string and the FormatOption (or null). The
    /// localized strings are read once, when the class is first initialized. In the real and LReal
    /// rows, the registry string is also a sample rendering, and the "F" precision equals its digit
    /// count after the point: "12.34567" has five decimals, giving F5. Likewise
    /// "1.23456789012345E+12" has 14 mantissa decimals, giving E14.
    /// </summary>
    static readonly Tuple<string,  string, FormatOption> [] OptionLocalizedToRegistryDefinition = 
    {
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionIntegerDisplay_Binary,  "2",new FormatOption(2, string.Empty)),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionIntegerDisplay_Octal, "8",new FormatOption(8, string.Empty)),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionIntegerDisplay_Decimal, "10",OptionDefaultDecimal),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionIntegerDisplay_HexaDecimal,  "16",new FormatOption(16, "X")),

      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionRealDisplay_0, OptionRegistryDefault,null),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionRealDisplay_1, "1.234567E+12",new FormatOption(10, "E")),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionRealDisplay_2, "12.34567",new FormatOption(10, "F5")),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionRealDisplay_3, "123.4567",new FormatOption(10, "F4")),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionRealDisplay_4, "1234.567",new FormatOption(10, "F3")),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionRealDisplay_5, "12345.67",new FormatOption(10, "F2")),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionRealDisplay_6, "123456.7",new FormatOption(10, "F1")),

      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionLRealDisplay_1, "1.23456789012345E+12",new FormatOption(10, "E14")),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionLRealDisplay_2, "12.3456789012345",new FormatOption(10, "F13")),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionLRealDisplay_3, "123.456789012345",new FormatOption(10, "F12")),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionLRealDisplay_4, "1234.56789012345",new FormatOption(10, "F11")),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionLRealDisplay_5, "12345.6789012345",new FormatOption(10, "F10")),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionLRealDisplay_6, "123456.789012345",new FormatOption(10, "F9")),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionLRealDisplay_7, "1234567.89012345",new FormatOption(10, "F8")),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionLRealDisplay_8, "12345678.9012345",new FormatOption(10, "F7")),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionLRealDisplay_9, "123456789.012345",new FormatOption(10, "F6")),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionLRealDisplay_10, "1234567890.12345",new FormatOption(10, "F5")),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionLRealDisplay_11, "12345678901.2345",new FormatOption(10, "F4")),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionLRealDisplay_12, "123456789012.345",new FormatOption(10, "F3")),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionLRealDisplay_13, "1234567890123.45",new FormatOption(10, "F2")),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionLRealDisplay_14, "12345678901234.5",new FormatOption(10, "F1")),

      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionBoolDisplayFormat_0, "Bool", null),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionBoolDisplayFormat_1, "Bit",null),
      new Tuple<string, string, FormatOption>(ZalveLia.Workbench.Globalization.Common.OptionBoolDisplayFormat_2, "Mixed",null),
    };
    #endregion
  }
}
