/*
 * Adapts a FormatOption to IWbFormatOption. Base and FormatString read and write the wrapped
 * instance directly.
 */
using ZalveLia.Acf.Aam.Util.Option;
using ZalveLia.Workbench.Aam;

namespace ZalveLia.Workbench.Vsx
{
  public class WbFormatOption : IWbFormatOption
  {
    #region Public
    /// <summary>
    /// Keeps the given reference instead of copying it, so later changes through Base or
    /// FormatString affect the caller's object. A null argument makes both properties throw.
    /// </summary>
    public WbFormatOption (FormatOption formatOption)
    {
      _formatOption = formatOption;
    }
    public WbFormatOption (int baseNumber, string formatString)
    {
      _formatOption = new FormatOption (baseNumber, formatString);
    }
    #endregion

    #region IWbFormatOption
    public int Base
    {
      get
      {
        return _formatOption.Base;
      }
      set
      {
        _formatOption.Base = value;
      }
    }
    public string FormatString 
    {
      get
      {
        return _formatOption.FormatString;
      }
      set
      {
        _formatOption.FormatString = value;
      }
    }
    #endregion

    #region Private
    readonly FormatOption _formatOption;
    #endregion
  }
}
