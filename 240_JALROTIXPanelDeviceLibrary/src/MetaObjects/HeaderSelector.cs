/*
 * Describes the design-time properties of a header selector panel device, including its colors,
 * border, function key, focus and touch options, list rows and an optional header, grouped into
 * localized property-grid categories and tagged with runtime property names. Every setter stores
 * its value through SetValue and throws when that call returns false, and several setters validate
 * the value first. The header text and header styling properties become read-only while
 * HeaderEnabled is false; both GetProperties overrides enforce this by filtering the reflected
 * descriptors. ShowEditor edits the header text in a dialog and writes the result back through the
 * Text setter, so the same length rule applies there too.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class HeaderSelector : MetaObject
    {
        /// <summary>
        /// Upper bound on header text length: the Text setter cuts longer input to this many
        /// characters and warns the user with a message box.
        /// </summary>
        private const int TEXT_MAXLENGTH = 255;
        /// <summary>
        /// Colors are stored as uint and edited through ColorEditor and ColorConverter on their
        /// properties; each color setter calls ValidateColor before storing.
        /// </summary>
        private uint m_BackColor;
        private uint m_ListSelectionBackColor;
        private uint m_ListSelectionForeColor;
        private bool m_BorderIsBackground;
        private uint m_BorderColor;
        private ushort m_BorderWidth;
        private EnumBorderStyle m_BorderStyle;
        /// <summary>
        /// Null or empty means no function key is assigned; the KeyAssignment getter shows the
        /// localized None text in that case.
        /// </summary>
        private string m_KeyAssignment;
        private bool m_AcceptFocus;
        private bool m_TouchEnable;
        private uint m_NumVisibleRows;
        private bool m_ListWrapMode;
        /// <summary>
        /// Decides whether the five header properties are editable; CheckPropertiesDependency reads
        /// it each time the property list is built.
        /// </summary>
        private bool m_HeaderEnabled;
        private string m_Text;
        private uint m_HeaderTextColor;
        private uint m_HeaderBackColor;
        private bool m_HeaderScroll;
        private bool m_HeaderBlink;
        private string m_VisibilityTag = string.Empty;

        public HeaderSelector(UserControl device)
            : base(device)
        {
        }

        #region Appearance Category

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "BackColor")]
        public uint BackColor
        {
            get { return m_BackColor; }

            set
            {
                // ValidateColor runs before SetValue, so the field is not written until the check
                // returns.
                ValidateColor(value);
                // SetValue takes the field by ref along with the property name; a false result is
                // turned into an Exception carrying the localized SetValueError text, so callers
                // see the failure instead of a silently unchanged value. The other setters follow
                // the same pattern.
                if (!SetValue(ref m_BackColor, value, "BackColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ListSelectionBackgroundColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "ListSelectionBackColor")]
        public uint ListSelectionBackColor
        {
            get { return m_ListSelectionBackColor; }

            set
            {
                ValidateColor(value);
                if (!SetValue(ref m_ListSelectionBackColor, value, "ListSelectionBackColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ListSelectionTextColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "ListSelectionForeColor")]
        public uint ListSelectionForeColor
        {
            get { return m_ListSelectionForeColor; }

            set
            {
                ValidateColor(value);
                if (!SetValue(ref m_ListSelectionForeColor, value, "ListSelectionForeColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "UseBackgroundColorforBorder")]
        [RuntimeProperty(Name = "BorderIsBackground")]
        public bool BorderIsBackground
        {
            get { return m_BorderIsBackground; }

            set
            {
                if (!SetValue(ref m_BorderIsBackground, value, "BorderIsBackground"))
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
            get { return m_BorderColor; }

            set
            {
                ValidateColor(value);
                if (!SetValue(ref m_BorderColor, value, "BorderColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderWidth")]
        [RuntimeProperty(Name = "BorderWidth")]
        public ushort BorderWidth
        {
            get { return m_BorderWidth; }

            set
            {
                // The ushort is widened to int for the check, with bounds 1 and 100.
                ValidateWholeNumber<int>(1, 100, value);
                if (!SetValue(ref m_BorderWidth, value, "BorderWidth"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderStyle")]
        [RuntimeProperty(Name = "BorderStyle")]
        public EnumBorderStyle BorderStyle
        {
            get { return m_BorderStyle; }

            set
            {
                if (!SetValue(ref m_BorderStyle, value, "BorderStyle"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        #endregion

        #region Navigation Category

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FunctionKey")]
        [TypeConverter(typeof(KeyAssignmentConverter))]
        [MergableProperty(false)]
        [RuntimeProperty(Name = "KeyAssignment")]
        public string KeyAssignment
        {
            // An unset key reads back as the localized None text rather than an empty string, so
            // the converter always has a visible choice to show.
            get { return string.IsNullOrEmpty(m_KeyAssignment) ? PVcPanelDeviceLibStrRes.None : m_KeyAssignment; }

            set
            {
                var val = value;
                // Reverses the getter's mapping: choosing None stores an empty string, so setting
                // None and reading it back yields None again.
                if (val == PVcPanelDeviceLibStrRes.None)
                {
                    val = string.Empty;
                }

                if (!SetValue(ref m_KeyAssignment, val, "KeyAssignment"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);

                // Reached only after a successful store, because a failed SetValue throws first;
                // the device data service is then asked to refresh its function key list.
                m_DevDataSvc.RefreshFunctionKeyList();
            }
        }

        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AcceptFocus")]
        [RuntimeProperty(Name = "AcceptFocus")]
        public bool AcceptFocus
        {
            get { return m_AcceptFocus; }

            set
            {
                if (!SetValue(ref m_AcceptFocus, value, "AcceptFocus"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "EnableTouch")]
        [RuntimeProperty(Name = "TouchEnable")]
        public bool TouchEnable
        {
            get { return m_TouchEnable; }

            set
            {
                if (!SetValue(ref m_TouchEnable, value, "TouchEnable"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        #endregion

        #region List Category

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "List")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "NumberOfVisibleRows")]
        [RuntimeProperty(Name = "NumVisibleRows")]
        public uint NumVisibleRows
        {
            get { return m_NumVisibleRows; }

            set
            {
                // Bounds are given as uint to match the property type, allowing 1 through 255
                // rows.
                ValidateWholeNumber(1u, 255u, value);
                if (!SetValue(ref m_NumVisibleRows, value, "NumVisibleRows"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "List")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "WrapAround")]
        [RuntimeProperty(Name = "ListWrapMode")]
        public bool ListWrapMode
        {
            get { return m_ListWrapMode; }

            set
            {
                if (!SetValue(ref m_ListWrapMode, value, "ListWrapMode"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "List")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DisplayHeader")]
        [RuntimeProperty(Name = "StateDisplay.HeaderEnabled")]
        public bool HeaderEnabled
        {
            get { return m_HeaderEnabled; }

            set
            {
                if (!SetValue(ref m_HeaderEnabled, value, "HeaderEnabled"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);

                // The header properties' read-only state in CheckPropertiesDependency depends on
                // this flag. When UpdateRuntime is set, the selected devices' properties are
                // refreshed after the flag changes.
                if (UpdateRuntime)
                {
                    m_DevDataSvc.RefreshSelectedPanelDevicesProperties();
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "List")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "HeaderText")]
        [Editor(typeof(VariableTextEditor), typeof(UITypeEditor))]
        [RuntimeProperty(Name = "StateDisplay.Header.TextElement.Text")]
        public string Text
        {
            get { return m_Text; }

            set
            {
                // Null is stored as an empty string so the length check and Substring below always
                // have a string to work on.
                string val = (value == null) ? string.Empty : value;
                // Example: a 300-character value is cut to its first 255 characters, dropping 45,
                // and the warning names the Text property and the 255 limit.
                if (val.Length > TEXT_MAXLENGTH)
                {
                    string warningMessage = string.Format(PVcPanelDeviceLibStrRes.TextLengthExceedAndTruncate,
                        PVcPanelDeviceLibStrRes.Text, TEXT_MAXLENGTH);
                    val = val.Substring(0, TEXT_MAXLENGTH);
                    // The warning box appears after truncation but before SetValue, so it is shown
                    // even if the store then fails, and the setter does not return until the user
                    // dismisses it.
                    MessageBox.Show(warningMessage, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }

                if (!SetValue(ref m_Text, val, "Text"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "List")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "HeaderTextColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "StateDisplay.Header.ForeColor")]
        public uint HeaderTextColor
        {
            get { return m_HeaderTextColor; }

            set
            {
                ValidateColor(value);
                if (!SetValue(ref m_HeaderTextColor, value, "HeaderTextColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "List")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "HeaderBackgroundColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "StateDisplay.Header.BackColor")]
        public uint HeaderBackColor
        {
            get { return m_HeaderBackColor; }

            set
            {
                ValidateColor(value);
                if (!SetValue(ref m_HeaderBackColor, value, "HeaderBackColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "List")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "HeaderScroll")]
        [RuntimeProperty(Name = "StateDisplay.Header.Scroll")]
        public bool HeaderScroll
        {
            get { return m_HeaderScroll; }

            set
            {
                if (!SetValue(ref m_HeaderScroll, value, "HeaderScroll"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "List")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "HeaderBlink")]
        [RuntimeProperty(Name = "StateDisplay.Header.Blink")]
        public bool HeaderBlink
        {
            get { return m_HeaderBlink; }

            set
            {
                if (!SetValue(ref m_HeaderBlink, value, "HeaderBlink"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        #endregion

        #region Animations Category

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]
        [Editor(typeof(TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [RuntimeProperty(Name = "Visible..snk")]
        public string VisibilityTag
        {
            get { return m_VisibilityTag; }

            set
            {
                if (!SetValue(ref m_VisibilityTag, value, "VisibilityTag"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        #endregion

        /// <summary>
        /// Opens a dialog for editing the header text with the tag list available for insertion.
        /// The result is applied only when the user confirms with OK.
        /// </summary>
        public override void ShowEditor()
        {
            System.Collections.Generic.List<string> tagList;
            // Without a global data service, the dialog still opens, with an empty tag list.
            if (m_GlobalDataSvc != null)
            {
                m_GlobalDataSvc.GetTagList(out tagList);
            }
            else
            {
                tagList = new System.Collections.Generic.List<string>();
            }
            var textDialog = new VariableTextDialog(Text, tagList);
            if (textDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The value is assigned through the Text setter so it is truncated and warned
                    // about like any other edit; an exception from the setter is swallowed and the
                    // text keeps its previous value.
                    Text = textDialog.Result;
                }
                catch (Exception)
                {
                    /*No failure - no event needed*/
                }
            }

            // The dialog is disposed whether the user confirmed or cancelled.
            textDialog.Dispose();
        }

        /// <summary>
        /// Both overloads pass the reflected properties through CheckPropertiesDependency, so the
        /// header fields are read-only whichever overload the designer calls.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Passing true tells TypeDescriptor to skip any custom type descriptor on this object,
            // so the properties come from reflection.
            return CheckPropertiesDependency(TypeDescriptor.GetProperties(this, attributes, true));
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return CheckPropertiesDependency(TypeDescriptor.GetProperties(this, true));
        }

        /// <summary>
        /// Builds a new, read-only collection in the original order. The five header properties are
        /// wrapped in ReadOnlyPropertyDescriptor when m_HeaderEnabled is false and passed through
        /// unchanged when it is true; every other descriptor, including HeaderEnabled itself, is
        /// kept as is.
        /// </summary>
        private PropertyDescriptorCollection CheckPropertiesDependency(PropertyDescriptorCollection properties)
        {
            var props = new System.Collections.Generic.List<PropertyDescriptor>();
            foreach (PropertyDescriptor thisPropDesc in properties)
            {
                // The property names are matched as exact, case-sensitive strings, so renaming any
                // of these properties also needs this list updated.
                if (thisPropDesc.Name == "Text"
                    || thisPropDesc.Name == "HeaderTextColor"
                    || thisPropDesc.Name == "HeaderBackColor"
                    || thisPropDesc.Name == "HeaderScroll"
                    || thisPropDesc.Name == "HeaderBlink")
                {
                    // Example: with the header disabled, Text, HeaderTextColor, HeaderBackColor,
                    // HeaderScroll and HeaderBlink still appear but cannot be edited.
                    if (m_HeaderEnabled) props.Add(thisPropDesc);
                    else props.Add(new ReadOnlyPropertyDescriptor(thisPropDesc));
                    continue;
                }
                props.Add(thisPropDesc);
            }
            // The second argument makes the returned collection itself read-only.
            return new PropertyDescriptorCollection(props.ToArray(), true);
        }
    }
}
