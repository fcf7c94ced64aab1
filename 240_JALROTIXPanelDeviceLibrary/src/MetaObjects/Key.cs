/*
 * Design-time model of one panel key, presented in a property grid, whose settings cover caption
 * font and text, background and border, an optional image, and navigation and touch behaviour.
 * Each property attribute names the runtime path the value maps to, such as "Caption.Font.Height"
 * or "KeyPatternStyle". Every setter first runs any range or color check, then stores the value
 * through the base class's SetValue and throws a generic exception with a localized message when
 * SetValue returns false. The function key setter also asks the device data service to rebuild its
 * function key list. ShowEditor opens a text dialog seeded with the current text and the tag list,
 * and writes an OK result back through the Text setter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PanelDeviceLibrary.Designtime;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
  /// <summary>
  /// Holds one key's settings in private fields with the defaults set below. The services used here
  /// (m_DevDataSvc, m_GlobalDataSvc) are not declared in this class, so they come from MetaObject.
  /// </summary>
  public class Key : MetaObject
  {

    /// <summary>
    /// Only hands the owning control to MetaObject. Every field therefore starts at its initializer
    /// or at the type's default value.
    /// </summary>
    public Key(UserControl device)
      : base(device)
    {
    }


    #region Design Time Properties
    /******************************
     *   Common Caption Properties
     ******************************/
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontName")]
    [TypeConverter(typeof(FontNameConverter))]
    [RuntimeProperty(Name = "Caption.Font.Name")]
    public string FontName
    {
      get
      {
        return m_FontName;
      }
      set
      {
        // The same pattern repeats in every setter: SetValue receives the field by reference
        // together with the property name, and a false result becomes a thrown Exception carrying
        // the localized SetValueError text.
        if (!SetValue<string>(ref m_FontName, value, "FontName")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    /// <summary>
    /// FontSize maps to the runtime "Caption.Font.Height", so the value edited here is written to
    /// the font height on the device side.
    /// </summary>
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontSize")]
    [RuntimeProperty(Name = "Caption.Font.Height")]
    public uint FontSize
    {
      get
      {
        return m_FontSize;
      }
      set
      {
        // Runs before SetValue, so the 8..440 bounds are checked before the field can change. Its
        // return value, if it has one, is not used here.
        ValidateWholeNumber<uint>(8, 440, value);
        if (!SetValue<uint>(ref m_FontSize, value, "FontSize")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    /// <summary>
    /// BooleanStringConverter controls how the grid shows and parses this flag; the other boolean
    /// properties use it the same way.
    /// </summary>
    [TypeConverter(typeof(BooleanStringConverter))]
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontBold")]
    [RuntimeProperty(Name = "Caption.Font.Bold")]
    public bool FontBold
    {
      get
      {
        return m_FontBold;
      }
      set
      {
        if (!SetValue<bool>(ref m_FontBold, value, "FontBold")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    [TypeConverter(typeof(BooleanStringConverter))]
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontItalic")]
    [RuntimeProperty(Name = "Caption.Font.Italic")]
    public bool FontItalic
    {
      get
      {
        return m_FontItalic;
      }
      set
      {
        if (!SetValue<bool>(ref m_FontItalic, value, "FontItalic")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    [TypeConverter(typeof(BooleanStringConverter))]
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontUnderline")]
    [RuntimeProperty(Name = "Caption.Font.Underline")]
    public bool FontUnderline
    {
      get
      {
        return m_FontUnderline;
      }
      set
      {
        if (!SetValue<bool>(ref m_FontUnderline, value, "FontUnderline")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    /// <summary>
    /// ColorEditor supplies the picker and ColorConverter the text form, while the value itself
    /// stays a packed uint.
    /// </summary>
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "TextColor")]
    [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(ColorConverter))]
    [RuntimeProperty(Name = "Caption.ForeColor")]
    public uint TextColor
    {
      get
      {
        return m_TextColor;
      }
      set
      {
        // The color is checked before it is stored. The other uint color setters (back, fill,
        // border, image and touch highlight colors) use the same two steps.
        ValidateColor(value);
        if (!SetValue<uint>(ref m_TextColor, value, "TextColor")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    /************************************
     *  Text (Caption) Specific Properties
     ************************************/
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Alignment")]
    [RuntimeProperty(Name = "Caption.Alignment")]
    public EnumAlignment Alignment
    {
      get
      {
        return m_Alignment;
      }
      set
      {
        if (!SetValue<EnumAlignment>(ref m_Alignment, value, "Alignment")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    [TypeConverter(typeof(BooleanStringConverter))]
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "WordWrap")]
    [RuntimeProperty(Name = "Caption.WordWrap")]
    public bool WordWrap
    {
      get
      {
        return m_WordWrap;
      }
      set
      {
        if (!SetValue<bool>(ref m_WordWrap, value, "WordWrap")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    [TypeConverter(typeof(BooleanStringConverter))]
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Scroll")]
    [RuntimeProperty(Name = "Caption.Scroll")]
    public bool Scroll
    {
      get
      {
        return m_Scroll;
      }
      set
      {
        if (!SetValue<bool>(ref m_Scroll, value, "Scroll")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    [TypeConverter(typeof(BooleanStringConverter))]
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Blink")]
    [RuntimeProperty(Name = "Caption.Blink")]
    public bool Blink
    {
      get
      {
        return m_Blink;
      }
      set
      {
        if (!SetValue<bool>(ref m_Blink, value, "Blink")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    /********************************
     *  Border Specific Properties
     ********************************/
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundColor")]
    [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(ColorConverter))]
    [RuntimeProperty(Name = "KeyBackColor")]
    public uint BackColor
    {
      get
      {
        return m_BackColor;
      }
      set
      {
        ValidateColor(value);
        if (!SetValue<uint>(ref m_BackColor, value, "BackColor")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    /// <summary>
    /// Background properties map to runtime names with a "Key" prefix, not the "Caption." prefix
    /// used by the text settings.
    /// </summary>
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundFillStyle")]
    [RuntimeProperty(Name = "KeyPatternStyle")]
    public EnumPatternStyle BackFillStyle
    {
      get
      {
        return m_BackFillStyle;
      }
      set
      {
        if (!SetValue<EnumPatternStyle>(ref m_BackFillStyle, value, "BackFillStyle")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundFillColor")]
    [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(ColorConverter))]
    [RuntimeProperty(Name = "KeyPatternColor")]
    public uint BackFillColor
    {
      get
      {
        return m_BackFillColor;
      }
      set
      {
        ValidateColor(value);
        if (!SetValue<uint>(ref m_BackFillColor, value, "BackFillColor")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    /// <summary>
    /// When true, the runtime "BorderIsBackground" flag is set. This class does not tie it to
    /// BorderColor in any way.
    /// </summary>
    [TypeConverter(typeof(BooleanStringConverter))]
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "UseBackgroundColorforBorder")]
    [RuntimeProperty(Name = "BorderIsBackground")]
    public bool BorderIsBackground
    {
      get
      {
        return m_BorderIsBackground;
      }
      set
      {
        if (!SetValue<bool>(ref m_BorderIsBackground, value, "BorderIsBackground"))
          throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderColor")]
    [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(ColorConverter))]
    [RuntimeProperty(Name = "BorderColor")]
    public uint BorderColor
    {
      get
      {
        return m_BorderColor;
      }
      set
      {
        ValidateColor(value);
        if (!SetValue<uint>(ref m_BorderColor, value, "BorderColor")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderWidth")]
    [RuntimeProperty(Name = "BorderWidth")]
    public ushort BorderWidth
    {
      get
      {
        return m_BorderWidth;
      }
      set
      {
        // The ushort is widened to int for the 1..100 check. A value such as 0 or 150 goes to
        // ValidateWholeNumber before SetValue is reached.
        ValidateWholeNumber<int>(1, 100, value);
        if (!SetValue<ushort>(ref m_BorderWidth, value, "BorderWidth")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderStyle")]
    [RuntimeProperty(Name = "BorderStyle")]
    public EnumBorderStyle BorderStyle
    {
      get
      {
        return m_BorderStyle;
      }
      set
      {
        if (!SetValue<EnumBorderStyle>(ref m_BorderStyle, value, "BorderStyle")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Shape")]
    [RuntimeProperty(Name = "Shape")]
    public EnumShape Shape
    {
      get
      {
        return m_Shape;
      }
      set
      {
        if (!SetValue<EnumShape>(ref m_Shape, value, "Shape")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "CornerRadius")]
    [RuntimeProperty(Name = "CornerRadius")]
    public short CornerRadius
    {
      get
      {
        return m_CornerRadius;
      }
      set
      {
        // The short is widened to int and checked against 0..9999, so negative radii are within
        // the type's range but are handed to the check.
        ValidateWholeNumber<int>(0, 9999, value);
        if (!SetValue<short>(ref m_CornerRadius, value, "CornerRadius")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    /******************************************
     *  Image (Fit for Spot Button) Specific Properties
     ******************************************/
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Text")]
    [Editor(typeof(VariableTextEditor), typeof(UITypeEditor))]
    [RuntimeProperty(Name = "Caption.TextElement.Text")]
    public string Text
    {
      get
      {
        return m_Text;
      }
      set
      {
        // Null is turned into an empty string, so the length test and Substring below always have
        // a string to work on.
        string text = (value == null) ? String.Empty : value;
        if (text.Length > TEXT_MAXLENGTH)
        {
          // The message is formatted from the property's localized name and the 255 limit before
          // the text is cut. For a 300-character value, the first 255 characters are kept and a
          // warning box is shown.
          string msg = string.Format(PVcPanelDeviceLibStrRes.TextLengthExceedAndTruncate, PVcPanelDeviceLibStrRes.Text, TEXT_MAXLENGTH);
          text = text.Substring(0, TEXT_MAXLENGTH);
          // MessageBox.Show is modal, so the setter does not reach SetValue until the user closes
          // the warning.
          MessageBox.Show(msg, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        if (!SetValue<string>(ref m_Text, text, "Text")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    /// <summary>
    /// Image alignment is stored apart from the caption Alignment, and both start at
    /// HCENTER_VCENTER.
    /// </summary>
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ImageAlignment")]
    [RuntimeProperty(Name = "Image.Alignment")]
    public EnumAlignment ImageAlignment
    {
      get
      {
        return m_ImageAlignment;
      }
      set
      {
        if (!SetValue<EnumAlignment>(ref m_ImageAlignment, value, "ImageAlignment")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ImageStretchMode")]
    [RuntimeProperty(Name = "Image.StretchMode")]
    public EnumStretchMode ImageStretchMode
    {
      get
      {
        return m_ImageStretchMode;
      }
      set
      {
        if (!SetValue<EnumStretchMode>(ref m_ImageStretchMode, value, "ImageStretchMode")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ImageBackgroundColor")]
    [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(ColorConverter))]
    [RuntimeProperty(Name = "Image.BackColor")]
    public uint ImageBackColor
    {
      get
      {
        return m_ImageBackColor;
      }
      set
      {
        ValidateColor(value);
        if (!SetValue<uint>(ref m_ImageBackColor, value, "ImageBackColor")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ImageForegroundColor")]
    [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(ColorConverter))]
    [RuntimeProperty(Name = "Image.ForeColor")]
    public uint ImageForeColor
    {
      get
      {
        return m_ImageForeColor;
      }
      set
      {
        ValidateColor(value);
        if (!SetValue<uint>(ref m_ImageForeColor, value, "ImageForeColor")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    /***************************
     * Navigation related Properties
     ***************************/
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FunctionKey")]
    [TypeConverter(typeof(KeyAssignmentConverter))]
    [MergableProperty(false)]
    [RuntimeProperty(Name = "KeyAssignment")]
    public string KeyAssignment
    {
      // MergableProperty(false) keeps this property out of the grid when several objects are
      // selected, so one function key cannot be given to many keys in a single edit.
      get
      {
        // A null or empty assignment is shown as the localized None string, which gives the
        // converter's list a visible entry for "no key".
        if (String.IsNullOrEmpty(m_KeyAssignment))
        {
          return PVcPanelDeviceLibStrRes.None;
        }
        return m_KeyAssignment;
      }
      set
      {
        string text = value;
        // This reverses the getter's mapping: the None string is stored as empty. Any other
        // string, null included, goes to SetValue unchanged.
        if (text == PVcPanelDeviceLibStrRes.None)
        {
          text = String.Empty;
        }

        if (!SetValue<string>(ref m_KeyAssignment, text, "KeyAssignment")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);

        // The refresh runs only after SetValue succeeded, because a false result has already
        // thrown, so the list is rebuilt after each accepted assignment.
        m_DevDataSvc.RefreshFunctionKeyList();
      }
    }

    [TypeConverter(typeof(BooleanStringConverter))]
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AcceptFocus")]
    [RuntimeProperty(Name = "AcceptFocus")]
    public bool AcceptFocus
    {
      get
      {
        return m_AcceptFocus;
      }
      set
      {
        if (!SetValue<bool>(ref m_AcceptFocus, value, "AcceptFocus")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    /// <summary>
    /// The display name says EnableTouch but the runtime name is "TouchEnable".
    /// TouchIndicationEnabled below pairs with the TouchHighlight color and width.
    /// </summary>
    [TypeConverter(typeof(BooleanStringConverter))]
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "EnableTouch")]
    [RuntimeProperty(Name = "TouchEnable")]
    public bool TouchEnable
    {
      get
      {
        return m_TouchEnable;
      }
      set
      {
        if (!SetValue<bool>(ref m_TouchEnable, value, "TouchEnable")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    [TypeConverter(typeof(BooleanStringConverter))]
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "EnableTouchIndication")]
    [RuntimeProperty(Name="TouchIndicationEnabled")]
    public bool TouchIndicationEnabled
    {
      get
      {
        return m_TouchIndicationEnabled;
      }
      set
      {
        if (!SetValue<bool>(ref m_TouchIndicationEnabled, value, "TouchIndicationEnabled")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "TouchIndicationColor")]
    [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(ColorConverter))]
    [RuntimeProperty(Name = "TouchHighlightColor")]
    public uint TouchHighlightColor
    {
      get
      {
        return m_TouchHighlightColor;
      }
      set
      {
        ValidateColor(value);
        if (!SetValue<uint>(ref m_TouchHighlightColor, value, "TouchHighlightColor")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }

    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "TouchIndicationWidth")]
    [RuntimeProperty(Name = "TouchHighlightWidth")]
    public uint TouchHighlightWidth
    {
      get
      {
        return m_TouchHighlightWidth;
      }
      set
      {
        // The highlight width must lie in 1..8 before it is stored.
        ValidateWholeNumber<uint>(1, 8, value);
        if (!SetValue<uint>(ref m_TouchHighlightWidth, value, "TouchHighlightWidth")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
      }
    }
    #endregion

    #region Private Members
    /// <summary>
    /// Upper bound used by the Text setter. Longer input is cut to this length, and the user is
    /// warned.
    /// </summary>
    private const int TEXT_MAXLENGTH = 255;

    /******************************
     *   Common Caption Properties
     ******************************/
    private string m_FontName = String.Empty;
    /// <summary>
    /// The default of 14 lies inside the 8..440 range that the FontSize setter checks.
    /// </summary>
    private uint m_FontSize = 14;
    private bool m_FontBold;
    private bool m_FontItalic;
    private bool m_FontUnderline;
    private uint m_TextColor;

    /************************************
     *  Text (Caption) Specific Properties
     ************************************/
    private EnumAlignment m_Alignment = EnumAlignment.HCENTER_VCENTER;
    /// <summary>
    /// Word wrap is on by default, and scroll and blink are off.
    /// </summary>
    private bool m_WordWrap = true;
    private bool m_Scroll;
    private bool m_Blink;

    /********************************
     *  Border Specific Properties
     ********************************/
    private uint m_BackColor;
    /// <summary>
    /// Left at the enum's default value, like the other enum fields without an initializer.
    /// </summary>
    private EnumPatternStyle m_BackFillStyle;
    private uint m_BackFillColor;
    private bool m_BorderIsBackground;
    private uint m_BorderColor;
    private ushort m_BorderWidth;
    private EnumBorderStyle m_BorderStyle;
    private EnumShape m_Shape;
    private short m_CornerRadius;

    /******************************************
     *  Image (Fit for Spot Button) Specific Properties
     ******************************************/
    private string m_Text;
    /// <summary>
    /// Starts centred both ways, the same as the caption alignment default above.
    /// </summary>
    private EnumAlignment m_ImageAlignment = EnumAlignment.HCENTER_VCENTER;
    private EnumStretchMode m_ImageStretchMode;
    private uint m_ImageBackColor;
    private uint m_ImageForeColor;

    /***************************
     * Navigation related Properties
     ***************************/
    private string m_KeyAssignment;
    /// <summary>
    /// The navigation and touch flags all start false.
    /// </summary>
    private bool m_AcceptFocus;

    private bool m_TouchEnable;
    private bool m_TouchIndicationEnabled;
    private uint m_TouchHighlightColor;
    /// <summary>
    /// Starts at 0. This field is never checked until the setter assigns it.
    /// </summary>
    private uint m_TouchHighlightWidth;
    #endregion

    #region Public Member Functions
    /// <summary>
    /// Lets the user edit Text in a dialog that knows the available tags. Without a global data
    /// service the dialog gets an empty list, so the call still works when no tags exist.
    /// </summary>
    public override void ShowEditor()
    {
      List<string> tagList;
      if (m_GlobalDataSvc != null)
      {
        // GetTagList fills tagList through its out parameter. In the other branch a new empty list
        // takes its place, so tagList is always assigned before use.
        m_GlobalDataSvc.GetTagList(out tagList);
      }
      else
      {
        tagList = new List<string>();
      }

      // The dialog starts from the current Text value, which may be null if Text was never set.
      VariableTextDialog tEditor = new VariableTextDialog(Text, tagList);
      if (tEditor.ShowDialog() == DialogResult.OK)
      {
        try
        {
          // The result goes through the Text property, not the field, so null handling, the 255
          // truncation with its warning, and SetValue all apply.
          Text = tEditor.Result;
        }
        catch (Exception)
        {
        }
      }
      // The dialog is disposed whether the user pressed OK or not, but not if an exception escapes
      // before this line.
      tEditor.Dispose();
    }
    #endregion
  }
}
