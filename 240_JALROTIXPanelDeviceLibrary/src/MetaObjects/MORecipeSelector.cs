/*
 * Holds the designer-side appearance settings of a recipe selector panel device, built on
 * HeaderSelector and tied to the UserControl passed in at construction. Each property keeps its
 * value in a private field and exposes it through attributes: localized category and display names
 * for the property grid, optional converters and editors, and a RuntimeProperty name under which
 * it is mapped at runtime. Every setter follows one pattern: optional validation first, then base
 * SetValue with the field by reference and the property name, and a generic Exception with a
 * localized message when SetValue returns false.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
  /// <summary>
  /// Adds no state of its own beyond the appearance fields below; all storage and change handling
  /// goes through the inherited SetValue and validation helpers.
  /// </summary>
  public class MORecipeSelector : HeaderSelector
  {
    #region Construction
    /// <summary>
    /// Passes the device straight to the base class and does no setup of its own, so every field
    /// starts from its initializer.
    /// </summary>
    public MORecipeSelector(UserControl device)
      : base(device)
    {
    }
    #endregion

    #region Category: Appearance
    // Font Name
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontName")]
    [TypeConverter(typeof(FontNameConverter))]
    [RuntimeProperty(Name = "ProductFontName")]
    public string FontName
    {
      get
      {
        return m_FontName;
      }
      set
      {
        // The same check-and-throw step closes every setter in this class, so a false result from
        // SetValue reaches the caller as an exception rather than being ignored.
        if (false == SetValue<string>(ref m_FontName, value, "FontName"))
          throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }
    /// <summary>
    /// Starts as an empty string, so no font name is set until one is assigned.
    /// </summary>
    string m_FontName = string.Empty;

    // Font Size
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontSize")]
    [RuntimeProperty(Name = "ProductFontSize")]
    public uint FontSize
    {
      get
      {
        return m_FontSize;
      }
      set
      {
        // Checks the incoming value against the bounds 8 and 440 before SetValue is reached, so
        // the check runs before the field can be written through the reference.
        ValidateWholeNumber<uint>(8u, 440u, value);
        if (false == SetValue<uint>(ref m_FontSize, value, "FontSize"))
          throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }
    /// <summary>
    /// The default of 14 lies between the 8 and 440 bounds used in the setter.
    /// </summary>
    uint m_FontSize = 14;

    // Font Bold
    [TypeConverter(typeof(BooleanStringConverter))]
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontBold")]
    [RuntimeProperty(Name = "ProductFontBold")]
    public bool FontBold
    {
      get
      {
        return m_FontBold;
      }
      set
      {
        if (false == SetValue<bool>(ref m_FontBold, value, "FontBold"))
          throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }
    /// <summary>
    /// These three bool fields start as false, so text is plain until a style is turned on.
    /// </summary>
    bool m_FontBold;

    // Font Italic
    [TypeConverter(typeof(BooleanStringConverter))]
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontItalic")]
    [RuntimeProperty(Name = "ProductFontItalic")]
    public bool FontItalic
    {
      get
      {
        return m_FontItalic;
      }
      set
      {
        if (false == SetValue<bool>(ref m_FontItalic, value, "FontItalic"))
          throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }
    bool m_FontItalic;

    // Font Underline
    [TypeConverter(typeof(BooleanStringConverter))]
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontUnderline")]
    [RuntimeProperty(Name = "ProductFontUnderline")]
    public bool FontUnderline
    {
      get
      {
        return m_FontUnderline;
      }
      set
      {
        if (false == SetValue<bool>(ref m_FontUnderline, value, "FontUnderline"))
          throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }
    bool m_FontUnderline;

    // Text Color
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "TextColor")]
    [TypeConverter(typeof(ColorConverter))]
    [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
    [RuntimeProperty(Name = "ProductForeColor")]
    public uint TextColor
    {
      get
      {
        return m_TextColor;
      }
      // Shown as TextColor in the grid but mapped to the runtime name ProductForeColor, so
      // renaming either side breaks the link between them.
      set
      {
        // Colors are stored as a raw uint; ValidateColor sees the value before SetValue, while
        // ColorConverter and ColorEditor handle display and picking in the designer.
        ValidateColor(value);
        if (false == SetValue<uint>(ref m_TextColor, value, "TextColor"))
          throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }
    /// <summary>
    /// Defaults to 0, as does the fill color below, until a value is assigned.
    /// </summary>
    uint m_TextColor;

    // Alignment
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Alignment")]
    [RuntimeProperty(Name = "ProductAlignment")]
    public EnumAlignment Alignment
    {
      get
      {
        return m_Alignment;
      }
      set
      {
        if (false == SetValue<EnumAlignment>(ref m_Alignment, value, "Alignment"))
          throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }
    /// <summary>
    /// Text is centered horizontally and vertically by default.
    /// </summary>
    EnumAlignment m_Alignment = EnumAlignment.HCENTER_VCENTER;

    // Background Fill Style
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundFillStyle")]
    [RuntimeProperty(Name = "ProductPatternStyle")]
    public EnumPatternStyle BackFillStyle
    {
      get
      {
        return m_BackFillStyle;
      }
      set
      {
        if (false == SetValue<EnumPatternStyle>(ref m_BackFillStyle, value, "BackFillStyle"))
          throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }
    /// <summary>
    /// Starts at default(EnumPatternStyle), the enum's zero value, since no initializer is given.
    /// </summary>
    EnumPatternStyle m_BackFillStyle;

    // Fill Color
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundFillColor")]
    [TypeConverter(typeof(ColorConverter))]
    [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
    [RuntimeProperty(Name = "ProductPatternColor")]
    public uint BackFillColor
    {
      get
      {
        return m_BackFillColor;
      }
      set
      {
        ValidateColor(value);
        if (false == SetValue<uint>(ref m_BackFillColor, value, "BackFillColor"))
          throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }
    uint m_BackFillColor;
    #endregion

    #region Public Methods
    /// <summary>
    /// Gets the Component name to uniquely recognize the Component type.
    /// </summary>
    /// <returns> Component name</returns>
    public override string GetComponentName()
    {
      // Returns a localized resource string rather than a literal, so the name used to recognize
      // this component type comes from the string resources.
      return PVcPanelDeviceLibStrRes.MORecipeSelector;
    }

    #endregion
  }
}
