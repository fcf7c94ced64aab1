/*
 * Describes a recipe table placed on a panel device and exposes its design-time settings. These
 * cover footer visibility and colours, a visibility tag, and which of four columns (ingredient,
 * tag, current value, live value) are shown. They also cover the header text and percentage width
 * of each column, a view-only flag, and the widths of string and numeric entry fields. Each
 * property has a localized category, a display name and a RuntimeProperty name. Setters first
 * normalize or check the value (null headers, length truncation, colour check, whole-number
 * range). They then store it through the base class's SetValue, throwing a plain Exception with
 * the SetValueError text when that returns false.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;


namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MORecipeTable : Table
    {
        /// <summary>
        /// Upper bound on the length of each of the four header strings; the header setters cut
        /// longer input to this many characters and warn the user.
        /// </summary>
        const int TEXT_MAXLENGTH = 255;

        #region Private Member Properties

        // Appearance
        private bool m_FooterVisible = true;
        /// <summary>
        /// The three colour fields have no initializer, so they hold 0 until a setter assigns them.
        /// </summary>
        private uint m_DataRowBackColor;
        private uint m_FooterBackgroundColor;
        private uint m_FooterForegroundColor;

        // Animation
        private string m_VisibilityTag = string.Empty;

        // Recipe
        private bool m_ViewOnly = false;
        /// <summary>
        /// All four columns start visible, while m_ViewOnly starts false.
        /// </summary>
        private bool m_IngredientColumnStatus = true;
        private bool m_TagColumnStatus = true;
        private bool m_CurrentValueColumnStatus = true;
        private bool m_LiveValueColumnStatus = true;
        private string m_IngredientNameHeader = string.Empty;
        private string m_TagNameHeader = string.Empty;
        private string m_CurrentValueHeader = string.Empty;
        private string m_LiveValueHeader = string.Empty;
        /// <summary>
        /// The four column widths default to 25 each, so together they make 25 + 25 + 25 + 25 = 100
        /// percent when none is changed. Each width setter checks only its own value and never
        /// compares it with the other three, so the sum can move away from 100.
        /// </summary>
        private uint m_IngrColumnWidth = 25;
        private uint m_TagColumnWidth = 25;
        private uint m_CurValueColumnWidth = 25;
        private uint m_LiveValueColumnWidth = 25;
        /// <summary>
        /// Defaults for the entry field widths; both lie inside the bounds their setters pass to
        /// ValidateWholeNumber (1 to 255 and 1 to 12).
        /// </summary>
        private uint m_StringFieldWidth = 100;
        private uint m_NumericFieldWidth = 6;

        #endregion

        #region Constructor

        /// <summary>
        /// Only forwards the device to the Table base; every field keeps the initial value given in
        /// its declaration.
        /// </summary>
        public MORecipeTable(UserControl device)
            : base(device)
        {
        }

        #endregion

        #region Appearance Properties

        /// <summary>
        /// Show or hide the table footer
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DisplayFooter")]
        [RuntimeProperty(Name = "FooterVisible")]
        public bool FooterVisible
        {
            get { return m_FooterVisible; }
            set
            {
                // No check is made on the flag; either bool goes straight to SetValue.
                if (!SetValue<bool>(ref m_FooterVisible, value, "FooterVisible")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Background color of the data display area
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DataRowBackgroundColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "DataRowBackColor")]
        public uint DataRowBackColor
        {
            get { return m_DataRowBackColor; }
            set 
            { 
                // ValidateColor runs before SetValue, so a colour it rejects by throwing never
                // reaches SetValue or the field.
                ValidateColor(value);
                if (!SetValue<uint>(ref m_DataRowBackColor, value, "DataRowBackColor")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError); 
            }
        }

        /// <summary>
        /// Background color of the footer area
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FooterBackgroundColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "FooterBackgroundColor")]
        public uint FooterBackgroundColor
        {
            get { return m_FooterBackgroundColor; }
            set 
            {
                // Same order as DataRowBackColor: check the colour first, then store it.
                ValidateColor(value);
                if (!SetValue<uint>(ref m_FooterBackgroundColor, value, "FooterBackgroundColor")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Text color of the footer area
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FooterTextColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "FooterForegroundColor")]
        public uint FooterForegroundColor
        {
            get { return m_FooterForegroundColor; }
            set 
            {
                // The check again comes before the store, so a rejected text colour leaves the
                // previous value in place.
                ValidateColor(value); 
                if (!SetValue<uint>(ref m_FooterForegroundColor, value, "FooterForegroundColor")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        #endregion

        #region Animation Properties

        /// <summary>
        /// The tag that controls the visibility of the control
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]
        [Editor(typeof(JALROTIX.CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [RuntimeProperty(Name = "Visible..snk")]
        public string VisibilityTag
        {
            get { return m_VisibilityTag; }
            set 
            { 
                // Unlike the header setters, no null or length handling is applied to the tag text
                // before it is stored.
                if (!SetValue<string>(ref m_VisibilityTag, value, "VisibilityTag")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        #endregion

        #region Recipe Properties

      
        /// <summary>
        /// Determines whether the ingredient column is displayed in the table
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Recipe")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DisplayIngredientColumn")]
        [RuntimeProperty(Name = "IngredientColumnStatus")]
        public bool IngredientColumnStatus
        {
            get { return m_IngredientColumnStatus; }
            set 
            {
                // The column flags only record whether a column is displayed; they leave the width
                // values alone, so a hidden column keeps its percentage.
                if (!SetValue<bool>(ref m_IngredientColumnStatus, value, "IngredientColumnStatus")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Determines whether the tags column is displayed in the table
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Recipe")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DisplayTagColumn")]
        [RuntimeProperty(Name = "TagColumnStatus")]
        public bool TagColumnStatus
        {
            get { return m_TagColumnStatus; }
            set 
            {
                if (!SetValue<bool>(ref m_TagColumnStatus, value, "TagColumnStatus")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Determines whether the current value column is displayed in the table
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Recipe")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DisplayCurrentValueColumn")]
        [RuntimeProperty(Name = "CurrentValueColumnStatus")]
        public bool CurrentValueColumnStatus
        {
            get { return m_CurrentValueColumnStatus; }
            set 
            {
                if (!SetValue<bool>(ref m_CurrentValueColumnStatus, value, "CurrentValueColumnStatus")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Determines whether the live value column is displayed in the table
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Recipe")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DisplayLiveValueColumn")]
        [RuntimeProperty(Name = "LiveValueColumnStatus")]
        public bool LiveValueColumnStatus
        {
            get { return m_LiveValueColumnStatus; }
            set 
            {
                if (!SetValue<bool>(ref m_LiveValueColumnStatus, value, "LiveValueColumnStatus")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// The name of the header for the ingredient column
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Recipe")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "IngredientNameHeader")]
        [RuntimeProperty(Name = "IngredientNameHeader")]
        public string IngredientNameHeader
        {
            get { return m_IngredientNameHeader; }
            set
            {
                // A null header becomes the empty string, so the Length check below never meets a
                // null reference and the stored header is never null.
                string text = value == null ? string.Empty : value;
                // A string of exactly 255 characters passes unchanged; only longer ones are cut.
                if (text.Length > TEXT_MAXLENGTH)
                {
                    // The warning text is built from the TextLengthExceedAndTruncate format, with
                    // the resource word for text and the limit 255 as its arguments.
                    string warnMsg = string.Format(PVcPanelDeviceLibStrRes.TextLengthExceedAndTruncate, PVcPanelDeviceLibStrRes.Text, TEXT_MAXLENGTH);
                    // Keeps the first 255 characters; for a 300-character header, the last 45 are
                    // dropped.
                    text = text.Substring(0, TEXT_MAXLENGTH);
                    // The warning is a modal message box raised inside the setter, so the
                    // assignment does not finish until the user closes it. The truncated text is
                    // what gets stored afterwards.
                    System.Windows.Forms.MessageBox.Show(warnMsg, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // The possibly shortened text, not the raw value, is what goes to SetValue.
                if (!SetValue<string>(ref m_IngredientNameHeader, text, "IngredientNameHeader")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// The name of the header for the tag column
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Recipe")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "TagNameHeader")]
        [RuntimeProperty(Name = "TagNameHeader")]
        public string TagNameHeader
        {
            get { return m_TagNameHeader; }
            set
            {
                // Same null-to-empty and truncation steps as IngredientNameHeader, here for the
                // tag column header.
                string text = value == null ? string.Empty : value;
                if (text.Length > TEXT_MAXLENGTH)
                {
                    string warnMsg = string.Format(PVcPanelDeviceLibStrRes.TextLengthExceedAndTruncate, PVcPanelDeviceLibStrRes.Text, TEXT_MAXLENGTH);
                    text = text.Substring(0, TEXT_MAXLENGTH);
                    System.Windows.Forms.MessageBox.Show(warnMsg, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // Only the text left after truncation reaches SetValue, so the stored header never
                // exceeds 255 characters.
                if (!SetValue<string>(ref m_TagNameHeader, text, "TagNameHeader")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// The name of the header for the current value column
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Recipe")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "CurrentValueHeader")]
        [RuntimeProperty(Name = "CurrentValueHeader")]
        public string CurrentValueHeader
        {
            get { return m_CurrentValueHeader; }
            set
            {
                // Same handling: null becomes empty, and anything over 255 characters is cut with
                // a warning.
                string text = value == null ? string.Empty : value;
                if (text.Length > TEXT_MAXLENGTH)
                {
                    string warnMsg = string.Format(PVcPanelDeviceLibStrRes.TextLengthExceedAndTruncate, PVcPanelDeviceLibStrRes.Text, TEXT_MAXLENGTH);
                    text = text.Substring(0, TEXT_MAXLENGTH);
                    System.Windows.Forms.MessageBox.Show(warnMsg, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                if (!SetValue<string>(ref m_CurrentValueHeader, text, "CurrentValueHeader")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// The name of the header for the live value column
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Recipe")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "LiveValueHeader")]
        [RuntimeProperty(Name = "LiveValueHeader")]
        public string LiveValueHeader
        {
            get { return m_LiveValueHeader; }
            set
            {
                // Same handling for the live value header; a 256-character input loses its last
                // character.
                string text = value == null ? string.Empty : value;
                if (text.Length > TEXT_MAXLENGTH)
                {
                    string warnMsg = string.Format(PVcPanelDeviceLibStrRes.TextLengthExceedAndTruncate, PVcPanelDeviceLibStrRes.Text, TEXT_MAXLENGTH);
                    text = text.Substring(0, TEXT_MAXLENGTH);
                    System.Windows.Forms.MessageBox.Show(warnMsg, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                if (!SetValue<string>(ref m_LiveValueHeader, text, "LiveValueHeader")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Sets the width of the ingredient column as a percentage of the total width of the table.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Recipe")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "IngredientColumnWidthPercent")]
        [RuntimeProperty(Name = "IngrColumnWidth")]
        public uint IngrColumnWidth
        {
            get { return m_IngrColumnWidth; }
            set 
            {
                // The bounds 1 and 100 are passed to ValidateWholeNumber before the store, in line
                // with the width being a percentage; the default of 25 lies inside them.
                this.ValidateWholeNumber<uint>(1, 100, value);
                if (!SetValue<uint>(ref m_IngrColumnWidth, value, "IngrColumnWidth")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Sets the width of the tag column as a percentage of the total width of the table.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Recipe")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "TagColumnWidthPercent")]
        [RuntimeProperty(Name = "TagColumnWidth")]
        public uint TagColumnWidth
        {
            get { return m_TagColumnWidth; }
            set 
            {
                // Same 1 to 100 check as IngrColumnWidth, applied to the tag column alone.
                this.ValidateWholeNumber<uint>(1, 100, value);
                if (!SetValue<uint>(ref m_TagColumnWidth, value, "TagColumnWidth")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Sets the width of the current value column as a percentage of the total width of the table.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Recipe")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "CurrentValueColumnWidthPercent")]
        [RuntimeProperty(Name = "CurValueColumnWidth")]
        public uint CurValueColumnWidth
        {
            get { return m_CurValueColumnWidth; }
            set 
            {
                // Same 1 to 100 check; the other three widths are not consulted.
                this.ValidateWholeNumber<uint>(1, 100, value);
                if (!SetValue<uint>(ref m_CurValueColumnWidth, value, "CurValueColumnWidth")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Sets the width of the live value column as a percentage of the total width of the table.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Recipe")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "LiveValueColumnWidthPercent")]
        [RuntimeProperty(Name = "LiveValueColumnWidth")]
        public uint LiveValueColumnWidth
        {
            get { return m_LiveValueColumnWidth; }
            set 
            {
                // Same 1 to 100 check for the live value column.
                this.ValidateWholeNumber<uint>(1, 100, value);
                if (!SetValue<uint>(ref m_LiveValueColumnWidth, value, "LiveValueColumnWidth")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Determines whether the recipe entries can display value or can be modified
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Recipe")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ViewOnly")]
        [RuntimeProperty(Name = "ViewOnly")]
        public bool ViewOnly
        {
            get { return m_ViewOnly; }
            set
            {
                // Only the flag is stored; nothing here changes the column settings when the table
                // becomes view-only.
                if (!SetValue<bool>(ref m_ViewOnly, value, "ViewOnly")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Sets the maximum length of a string entry in the table
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Recipe")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "StringEntryFieldWidth")]
        [RuntimeProperty(Name = "StringFieldWidth")]
        public uint StringFieldWidth
        {
            get { return m_StringFieldWidth; }
            set
            {
                // The upper bound 255 equals TEXT_MAXLENGTH in value, but it is written as a
                // literal, so changing the constant does not change this range.
                this.ValidateWholeNumber<uint>(1, 255, value);
                if (!SetValue<uint>(ref m_StringFieldWidth, value, "StringFieldWidth")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Sets the maximum length of a numeric entry in the table
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Recipe")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "NumericEntryFieldWidth")]
        [RuntimeProperty(Name = "NumericFieldWidth")]
        public uint NumericFieldWidth
        {
            get { return m_NumericFieldWidth; }
            set
            {
                // Numeric field bounds are 1 to 12, and the default of 6 lies inside them.
                this.ValidateWholeNumber<uint>(1, 12, value);
                if (!SetValue<uint>(ref m_NumericFieldWidth, value, "NumericFieldWidth")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        #endregion

        #region Overrides

        public override string GetComponentName()
        {
            // The component name is taken from the string resources under MORecipeTable.
            return PVcPanelDeviceLibStrRes.MORecipeTable;
        }


        #endregion
    }
}
