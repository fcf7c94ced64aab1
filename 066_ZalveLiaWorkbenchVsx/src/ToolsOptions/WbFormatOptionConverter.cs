/*
 * Builds IWbFormatOption values from stored option strings: each method hands the string to the
 * matching FormatOptionConverter parser for INTEGER, REAL or LREAL and wraps the FormatOption it
 * returns in a new WbFormatOption, so every call yields a fresh object.
 */
namespace ZalveLia.Workbench.Vsx.ToolsOptions
{
  using ZalveLia.Workbench.Aam;
  using ZalveLia.Workbench.Vsx;
  using ZalveLia.Acf.Aam.Util.Option;


  public class WbFormatOptionConverter
  {
    #region Public Methods


    public static IWbFormatOption ToIntegerFormatProvider(string registryOption)
    {
      FormatOption format = FormatOptionConverter.ToIntegerFormatProvider(registryOption);
      return new WbFormatOption(format);
    }

    public static IWbFormatOption ToRealFormatProvider(string registryOption)
    {
      FormatOption format = FormatOptionConverter.ToRealFormatProvider(registryOption);
      return new WbFormatOption(format);
    }

    public static IWbFormatOption ToLRealFormatProvider(string registryOption)
    {
      FormatOption format = FormatOptionConverter.ToLRealFormatProvider(registryOption);
      return new WbFormatOption(format);
    }
    #endregion Public Methods
  }
}
