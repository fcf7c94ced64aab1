/*
 * Holds the design-time settings of a print key: what to print, a page header, a visibility tag
 * and an image. Each one appears in the property grid under a runtime property name. Every setter
 * passes its value to the base SetValue and throws when that returns false. Only PageHeader is
 * first cut to 256 characters, with a warning box when text is cut.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// Describes Print component.
    /// </summary>
    public class MOPrint : Key
    {
        #region Fields

        /// <summary>
        /// Limit applied to PageHeader only.
        /// </summary>
        private readonly int INPUTTEXT_MAXLENGTH = 256;
        private string m_ImageName = string.Empty;
        /// <summary>
        /// Has no initializer, so PrintType starts as PrintCurrentscreen, the first enum value.
        /// </summary>
        private EnumPrintType mPrintType;
        /// <summary>
        /// Null until first set.
        /// </summary>
        private string m_PageHeader;
        private string mVisibilityTag = string.Empty;

        #endregion

        #region Constructors

        /// <summary>
        /// Only hands the hosting device control to Key.
        /// </summary>
        public MOPrint(UserControl device) : base(device)
        {
        }

        #endregion

        #region Properties

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Print")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "PrintType")]
        [TypeConverter(typeof(TEnumConverter<EnumPrintType>))]
        [RuntimeProperty(Name = "PrintType")]
        public EnumPrintType PrintType
        {
            get { return mPrintType; }
            set
            {
                if (!SetValue(ref mPrintType, value, "PrintType"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]
        [Editor(typeof(TagListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [RuntimeProperty(Name = "Visible..snk")]
        public string VisibilityTag
        {
            get { return mVisibilityTag; }
            set
            {
                if (!SetValue(ref mVisibilityTag, value, "VisibilityTag"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ImageName")]
        [RuntimeProperty(Name = "Image.ImagePath")]
        [Editor(typeof(ImageEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string ImageName
        {
            get { return m_ImageName; }
            set
            {
                if (!SetValue(ref m_ImageName, value, "ImageName"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        #endregion

        #region Methods

        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.Print;
        }

        /// <summary>
        /// Sits in the Methods region but is an ordinary grid property like the others.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Print")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "PrintPageHeader")]
        [Editor(typeof(VariableTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [RuntimeProperty(Name = "PageHeader")]
        public string PageHeader
        {
            get { return m_PageHeader; }
            set
            {
                // A 300-character header is stored as its first 256 characters; value must not be
                // null, because its Length is read.
                if (!SetValue(ref m_PageHeader, TruncateInputTextIfExceedMaxLength(value), "PageHeader"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Returns value unchanged unless it is longer than 256 characters; the warning reuses the
        /// same resource strings as the email key.
        /// </summary>
        private string TruncateInputTextIfExceedMaxLength(string value)
        {
            string text = value;
            if (text.Length > INPUTTEXT_MAXLENGTH)
            {
                string message = string.Format(PVcPanelDeviceLibStrRes.TextLengthExceedAndTruncate, PVcPanelDeviceLibStrRes.EmailInput, INPUTTEXT_MAXLENGTH);
                text = text.Substring(0, INPUTTEXT_MAXLENGTH);
                MessageBox.Show(message, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return text;
        }

        #endregion

        #region Enumerations

        /// <summary>
        /// Declaration order gives PrintCurrentscreen 0 and PrintAlarmhistory 1.
        /// </summary>
        [TypeConverter(typeof(TEnumConverter<EnumPrintType>))]
        public enum EnumPrintType
        {
            [EnumDescription(typeof(PVcPanelDeviceLibStrRes), "PrintCurrentScreen")]
            PrintCurrentscreen,
            [EnumDescription(typeof(PVcPanelDeviceLibStrRes), "PrintAlarmHistory")]
            PrintAlarmhistory
        }

        #endregion
    }
}
