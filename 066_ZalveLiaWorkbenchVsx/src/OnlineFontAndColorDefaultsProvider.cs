/*
 * Supplies the default font and colors for one Visual Studio Fonts and Colors category. The shell
 * first asks GetObject for the category by GUID, and this object returns itself for the online
 * color page. The shell then reads the category name, flags, font, item count and each item's
 * colors through the IVsFontAndColorDefaults methods. The category has four colorable items,
 * numbered 0 to 3 in GetItem, and GetItemCount must report the same count.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using __FONTFLAGS = Microsoft.VisualStudio.TextManager.Interop.FONTFLAGS;

namespace ZalveLia.Workbench.Vsx
{
  public class OnlineFontAndColorDefaultsProvider : IVsFontAndColorDefaultsProvider, IVsFontAndColorDefaults, SVsFontAndColors
  {
    #region IVsFontAndColorDefaultsProvider
    /// <summary>
    /// Answers only for GuidOptionPageOnlineColor. Any other category gets a null object and
    /// S_FALSE.
    /// </summary>
    public int GetObject (ref Guid rguidCategory, out Object ppObj)
    {
      if (rguidCategory == GuidList.GuidOptionPageOnlineColor)
      {
        ppObj = this;
        return VSConstants.S_OK;
      }
      ppObj = null;
      return VSConstants.S_FALSE;
    }
    #endregion

    #region IVsFontAndColorDefaults
    public int GetBaseCategory (out Guid pguidBase)
    {
      // Fixed GUID of the base category that this category names as its base.
      pguidBase = new Guid ("5A8665AA-9CD3-4bf5-A1CA-9BCD2DEB3A4E");
      return VSConstants.S_OK;
    }
    public int GetCategoryName (out string pbstrName)
    {
      pbstrName = Globalization.Common.OptionOnline;
      return VSConstants.S_OK;
    }
    public int GetFlags (out UInt32 dwFlags)
    {
      dwFlags = CategoryFlags;
      return VSConstants.S_OK;
    }
    /// <summary>
    /// Fills only pInfo[0]. Setting the valid fields to -1 (nonzero, so true) tells the shell to
    /// use the face name, size and charset given here.
    /// </summary>
    public int GetFont (FontInfo [] pInfo)
    {
      pInfo [0].bstrFaceName = "Automatic";
      pInfo [0].wPointSize = 8;
      pInfo [0].iCharSet = 1;  // DEFAULT_CHARSET
      pInfo [0].bFaceNameValid = -1;
      pInfo [0].bPointSizeValid = -1;
      pInfo [0].bCharSetValid = -1;
      return VSConstants.S_OK;
    }
    /// <summary>
    /// Each case fills only pInfo[0], using the same field layout but different names, texts and
    /// automatic foreground colors. An iItem outside 0–3 leaves pInfo untouched and still returns
    /// S_OK.
    /// </summary>
    public int GetItem (int iItem, AllColorableItemInfo [] pInfo)
    {
      switch (iItem)
      {
        case 0:
          pInfo [0].bstrName = "TrueColor";
          pInfo [0].crAutoBackground = ColorWhite;
          pInfo [0].fFlags = ItemFlags;
          pInfo [0].Info.crBackground = ColorAutomatic;
          // The true item is the only one with an explicit red foreground. The other three items
          // leave their foreground as ColorAutomatic.
          pInfo [0].Info.crForeground = ColorRed;
          pInfo [0].Info.dwFontFlags = (UInt32) (__FONTFLAGS.FF_DEFAULT);
          pInfo[0].bstrDescription = Globalization.Common.TrueColor_Description;
          pInfo[0].bstrLocalizedName = Globalization.Common.TrueColor_Name;
          pInfo[0].crAutoForeground = ColorRed;
          pInfo[0].bMarkerVisualStyleValid = 0;
          pInfo[0].bLocalizedNameValid = -1;
          pInfo[0].bDescriptionValid = -1;
          pInfo[0].bNameValid = -1;
          pInfo[0].bAutoForegroundValid = -1;
          pInfo[0].bAutoBackgroundValid = -1;
          break;
        case 1:
          pInfo [0].bstrName = "FalseColor";
          pInfo [0].crAutoBackground = ColorWhite;
          pInfo [0].fFlags = ItemFlags;
          pInfo [0].Info.crBackground = ColorAutomatic;
          pInfo [0].Info.crForeground = ColorAutomatic;
          pInfo [0].Info.dwFontFlags = (UInt32) (__FONTFLAGS.FF_DEFAULT);
          pInfo[0].bstrDescription = Globalization.Common.FalseColor_Description;
          pInfo[0].bstrLocalizedName = Globalization.Common.FalseColor_Name;
          // Unlike items 0 and 2, the automatic foreground here is blue, and item 3 uses the same
          // blue.
          pInfo [0].crAutoForeground = ColorBlue;
          pInfo[0].bMarkerVisualStyleValid = 0;
          pInfo[0].bLocalizedNameValid = -1;
          pInfo[0].bDescriptionValid = -1;
          pInfo[0].bNameValid = -1;
          pInfo[0].bAutoForegroundValid = -1;
          pInfo[0].bAutoBackgroundValid = -1;
          break;
        case 2:
          pInfo [0].bstrName = "LockColor";
          pInfo [0].crAutoBackground = ColorWhite;
          pInfo [0].fFlags = ItemFlags;
          pInfo [0].Info.crBackground = ColorAutomatic;
          pInfo [0].Info.crForeground = ColorAutomatic;
          pInfo [0].Info.dwFontFlags = (UInt32) (__FONTFLAGS.FF_DEFAULT);
          pInfo[0].bstrDescription = Globalization.Common.LockedColor_Description;
          pInfo[0].bstrLocalizedName = Globalization.Common.LockedColor_Name;
          pInfo[0].crAutoForeground = ColorRed;
          pInfo[0].bMarkerVisualStyleValid = 0;
          pInfo[0].bLocalizedNameValid = -1;
          pInfo[0].bDescriptionValid = -1;
          pInfo[0].bNameValid = -1;
          pInfo[0].bAutoForegroundValid = -1;
          pInfo[0].bAutoBackgroundValid = -1;
          break;
        case 3:
          pInfo [0].bstrName = "UnlockColor";
          pInfo [0].crAutoBackground = ColorWhite;
          pInfo [0].fFlags = ItemFlags;
          pInfo [0].Info.crBackground = ColorAutomatic;
          pInfo [0].Info.crForeground = ColorAutomatic;
          pInfo [0].Info.dwFontFlags = (UInt32) (__FONTFLAGS.FF_DEFAULT);
          pInfo[0].bstrDescription = Globalization.Common.UnLockedColor_Description;
          pInfo[0].bstrLocalizedName = Globalization.Common.UnLockedColor_Name;
          pInfo [0].crAutoForeground = ColorBlue;
          pInfo[0].bMarkerVisualStyleValid = 0;
          pInfo[0].bLocalizedNameValid = -1;
          pInfo[0].bDescriptionValid = -1;
          pInfo[0].bNameValid = -1;
          pInfo[0].bAutoForegroundValid = -1;
          pInfo[0].bAutoBackgroundValid = -1;
          break;
      }
      return VSConstants.S_OK;
    }
    public int GetItemByName (string szItem, AllColorableItemInfo [] pInfo)
    {
      // Lookup by name is not supported. It returns S_FALSE without writing to pInfo.
      return VSConstants.S_FALSE;
    }
    public int GetItemCount (out int pcItems)
    {
      // Must equal the number of cases handled in GetItem.
      pcItems = 4;
      return VSConstants.S_OK;
    }
    public int GetPriority (out UInt16 pPriority)
    {
      pPriority = 0x100;//256
      return VSConstants.S_OK;
    }
    #endregion

    #region Private
    const UInt32 CategoryFlags = 0x12;
    const UInt32 ItemFlags = 0x12;
    /// <summary>
    /// Colors use the Win32 COLORREF layout 0x00BBGGRR, so red sits in the low byte (0x000000FF)
    /// and blue in the third byte (0x00FF0000).
    /// </summary>
    const UInt32 ColorWhite = 0x00FFFFFF;
    const UInt32 ColorAutomatic = 0x02000000;
    const UInt32 ColorRed = 0x000000FF;
    const UInt32 ColorBlue = 0x00FF0000;
    #endregion
  }
}
