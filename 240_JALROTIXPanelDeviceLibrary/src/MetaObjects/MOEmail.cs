/*
 * Holds the design-time settings of an email key: recipients, subject, body, attachment type,
 * trend, visibility tag and image. Each one appears in the property grid and is mapped to a
 * runtime property name. Every setter passes its value to the base SetValue and throws when that
 * returns false. To, Cc, Bcc, Subject and Trend are cut to 256 characters and Body to 1000, with a
 * warning box shown when text is cut. Setting EmailType resets Trend and, through
 * SetPropertyStatus, switches the Trend grid entry between editable and greyed out before asking
 * the data service to refresh the property browser.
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
    /// Describes Email component.
    /// </summary>
    public class MOEmail : Key
    {
        #region Fields

        /// <summary>
        /// Upper limit for Body only; a longer body keeps its first 1000 characters.
        /// </summary>
        private readonly int BODY_MAXLENGTH = 1000;
        /// <summary>
        /// Limit used by TruncateInputTextIfExceedMaxLength for To, Cc, Bcc, Subject and Trend; a
        /// 300-character subject is stored as its first 256 characters.
        /// </summary>
        private readonly int INPUTTEXT_MAXLENGTH = 256;
        private string m_ImageName = string.Empty;
        private string m_To;
        private string m_Cc;
        private string m_Bcc;
        private string m_Subject;
        private string m_Body;
        /// <summary>
        /// Defaults to SendCurrentscreen, which is why m_Trend below starts as "NONE", the value
        /// the EmailType setter writes for every type except SendDatalog.
        /// </summary>
        private EnumEmailType m_EmailType = EnumEmailType.SendCurrentscreen;
        private string m_Trend = "NONE";
        private string mVisibilityTag = string.Empty;

        #endregion

        #region Constructors

        /// <summary>
        /// Only hands the hosting device control to Key; To, Cc, Bcc, Subject and Body stay null
        /// until first set.
        /// </summary>
        public MOEmail(UserControl device) : base(device)
        {
        }

        #endregion

        #region Properties

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Email")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "EmailTo")]
        [Editor(typeof (VariableTextEditor), typeof (System.Drawing.Design.UITypeEditor))]
        [RuntimeProperty(Name = "To")]
        public string To
        {
            get { return m_To; }
            set
            {
                // Truncation runs before SetValue, so the stored text never exceeds 256
                // characters; value must not be null, because its Length is read.
                if (!SetValue(ref m_To, TruncateInputTextIfExceedMaxLength(value), "To"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Email")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "EmailCc")]
        [Editor(typeof(VariableTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [RuntimeProperty(Name = "Cc")]
        public string Cc
        {
            get { return m_Cc; }
            set
            {
                if (!SetValue(ref m_Cc, TruncateInputTextIfExceedMaxLength(value), "Cc"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Email")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "EmailBcc")]
        [Editor(typeof(VariableTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [RuntimeProperty(Name = "Bcc")]
        public string Bcc
        {
            get { return m_Bcc; }
            set
            {
                if (!SetValue(ref m_Bcc, TruncateInputTextIfExceedMaxLength(value), "Bcc"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Email")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "EmailSubject")]
        [Editor(typeof(VariableTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [RuntimeProperty(Name = "Subject")]
        public string Subject
        {
            get { return m_Subject; }
            set
            {
                if (!SetValue(ref m_Subject, TruncateInputTextIfExceedMaxLength(value), "Subject"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Email")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "EmailBody")]
        [Editor(typeof(VariableTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [RuntimeProperty(Name = "Body")]
        public string Body
        {
            get { return m_Body; }
            set
            {
                // value must not be null, because its Length is read; a 1200-character body is
                // stored as its first 1000 characters.
                string text = value;
                //BODY_MAXLENGTH = 1000
                if (text.Length > BODY_MAXLENGTH)
                {
                    string message = string.Format(PVcPanelDeviceLibStrRes.TextLengthExceedAndTruncate, PVcPanelDeviceLibStrRes.EmailInput, BODY_MAXLENGTH);
                    text = text.Substring(0, BODY_MAXLENGTH);
                    // The modal warning blocks the setter until dismissed, and the cut text is
                    // stored afterwards anyway.
                    MessageBox.Show(message, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                if (!SetValue(ref m_Body, text, "Body"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Email")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "EmailType")]
        [TypeConverter(typeof(TEnumConverter<EnumEmailType>))]
        [RuntimeProperty(Name = "EmailType")]
        public EnumEmailType EmailType
        {
            get { return m_EmailType; }
            set
            {
                // The new type is stored first so UpdateAttachmentPropertyStatus and the check
                // below read it.
                if (!SetValue(ref m_EmailType, value, "EmailType"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                UpdateAttachmentPropertyStatus();
                // Any trend chosen earlier is discarded: SendDatalog gets "NONE-0", every other
                // type gets "NONE".
                if (m_EmailType == EnumEmailType.SendDatalog)
                {
                    if (!SetValue(ref m_Trend, TruncateInputTextIfExceedMaxLength("NONE-0"), "Trend"))
                        throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
                else
                {
                    if (!SetValue(ref m_Trend, TruncateInputTextIfExceedMaxLength("NONE"), "Trend"))
                        throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Trend stays editable only for SendDatalog; for other types the true passed here becomes
        /// the read-only flag.
        /// </summary>
        public void UpdateAttachmentPropertyStatus()
        {
            SetPropertyStatus("Trend", m_EmailType == EnumEmailType.SendDatalog ? false : true);
        }

        /// <summary>
        /// Trend starts editable; SetPropertyStatus later rewrites the read-only flag of the
        /// ReadOnlyAttribute found for this property.
        /// </summary>
        [ReadOnly(false)]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Email")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "EmailTrend")]
        [TypeConverter(typeof(TrendConverter))]
        [RuntimeProperty(Name = "Trend")]
        public string Trend
        {
            get { return m_Trend; }
            set
            {
                if (!SetValue(ref m_Trend, TruncateInputTextIfExceedMaxLength(value), "Trend"))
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

        /// <summary>
        /// Returns the localized Email name from the resource strings.
        /// </summary>
        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.Email;
        }

        /// <summary>
        /// Returns value unchanged unless it is longer than 256 characters, in which case the first
        /// 256 are returned after a warning.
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

        /// <summary>
        /// isEnable is written directly into the attribute's private isReadOnly field, so true
        /// greys the property out and false makes it editable.
        /// </summary>
        private void SetPropertyStatus(string propertyName, bool isEnable = false)
        {
            // Get props
            Type type = GetType();
            // Descriptors come from the type, not from this instance.
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(type);

            // get property
            PropertyDescriptor prop = props[propertyName];

            // retrieve the current read-only attribute metadata of the property
            ReadOnlyAttribute attribute = (ReadOnlyAttribute)prop.Attributes[typeof(ReadOnlyAttribute)];

            // change the backing field for the read-only attribute to our requested value
            // if this is true, it will appear as greyed out in the property grid
            System.Reflection.FieldInfo field = attribute.GetType().GetField("isReadOnly", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // propertyName must name an existing property; otherwise prop is null and the
            // attribute lookup above throws.
            field.SetValue(attribute, isEnable);

            // refreh property browser
            m_DevDataSvc.RefreshPropertyBrowser();
        }

        #endregion

        #region Enumerations

        /// <summary>
        /// Declaration order gives SendNoAttachment 0, SendCurrentscreen 1 and SendDatalog 2, and
        /// the grid shows each value through its resource description.
        /// </summary>
        [TypeConverter(typeof(TEnumConverter<EnumEmailType>))]
        public enum EnumEmailType
        {
            [EnumDescription(typeof(PVcPanelDeviceLibStrRes), "SendNoAttachment")]
            SendNoAttachment,
            [EnumDescription(typeof(PVcPanelDeviceLibStrRes), "SendCurrentScreen")]
            SendCurrentscreen,
            [EnumDescription(typeof(PVcPanelDeviceLibStrRes), "SendDatalog")]
            SendDatalog
        }

        #endregion
    }
}
