/*
 * Holds the design-time settings of an alarm list panel device as a Table subclass: header texts,
 * percent column widths, column on/off flags, twelve state colours, a visibility tag and a tag for
 * showing active alarms only. Every setter passes its value to the base SetValue together with the
 * property name, and throws a generic Exception carrying the localized SetValueError text when
 * that call returns false. Header texts first go through ValidLength, widths through
 * ValidateWholeNumber with bounds 1 and 100, and colours through ValidateColor. The property grid
 * reads these properties through GetProperties, which runs them through CheckPropertiesDependency
 * so that each optional column's header and width turn read-only while that column's flag is
 * false. Setting a column flag refreshes the property browser when UpdateRuntime is set, so the
 * read-only state follows the flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using JALROTIX.CommonLibrary.Designtime;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MOAlarmList : Table
    {
        // Constants
        private const int TEXT_MAXLENGTH = 255;

        /// <summary>
        /// UseAlarmColors and the four column flags below it start false. That means the trigger
        /// value, acknowledgement, inactive time and inactive date columns begin switched off, and
        /// their header and width properties are read-only in the grid until the flag is set.
        /// </summary>
        bool m_UseAlarmColors;
        bool m_TriggerValueColumnStatus;
        bool m_AlarmAckColumnStatus;
        bool m_AlarmInactiveTimeColumnStatus;
        bool m_AlarmInactiveDateColumnStatus;

        /// <summary>
        /// First colour group, for the NoAckReq state in the names, with one fore and back pair per
        /// inactive and active state; like all twelve colour fields it is a uint that stays zero
        /// until set.
        /// </summary>
        uint m_InactiveNoAckReqForeColor;
        uint m_InactiveNoAckReqBackColor;
        uint m_ActiveNoAckReqForeColor;
        uint m_ActiveNoAckReqBackColor;

        /// <summary>
        /// Second colour group, matching the AckReqNotRec state in the names, laid out the same way
        /// as the group above.
        /// </summary>
        uint m_InactiveAckReqNotRecForeColor;
        uint m_InactiveAckReqNotRecBackColor;
        uint m_ActiveAckReqNotRecForeColor;
        uint m_ActiveAckReqNotRecBackColor;

        /// <summary>
        /// Third colour group, for the AckReqRec state; every colour setter runs ValidateColor
        /// before storing.
        /// </summary>
        uint m_InactiveAckReqRecForeColor;
        uint m_InactiveAckReqRecBackColor;
        uint m_ActiveAckReqRecForeColor;
        uint m_ActiveAckReqRecBackColor;

        /// <summary>
        /// Header word wrapping starts enabled, unlike the alarm colour flag.
        /// </summary>
        bool m_HeaderWordWrap = true;

        /// <summary>
        /// Empty until a tag is picked; holds a tag reference chosen through the tag list editor.
        /// </summary>
        string m_VisibilityTag = String.Empty;

        /// <summary>
        /// Unlike the flags above, the occurrence and acknowledgement time and date columns start
        /// enabled, so their header and width properties are editable from the start.
        /// </summary>
        bool m_AlarmOccurTimeColumnStatus = true;
        bool m_AlarmOccurDateColumnStatus = true;
        bool m_AlarmAckTimeColumnStatus = true;
        bool m_AlarmAckDateColumnStatus = true;

        // Text
        string m_AlarmMessageHeader = String.Empty;
        /// <summary>
        /// All header texts start empty, and every header setter keeps them at most TEXT_MAXLENGTH
        /// characters through ValidLength.
        /// </summary>
        string m_TriggerValueHeader = String.Empty;
        string m_AlarmAckHeader = String.Empty;
        string m_AlarmOccurTimeHeader = String.Empty;
        string m_AlarmOccurDateHeader = String.Empty;
        string m_AlarmAckTimeHeader = String.Empty;
        string m_AlarmAckDateHeader = String.Empty;
        string m_AlarmInactiveTimeHeader = String.Empty;
        string m_AlarmInactiveDateHeader = String.Empty;

        // Percentage
        uint m_AlarmMessageColumnWidth = 30;
        /// <summary>
        /// Widths are percentages, with defaults of 30, 10, 10, 15, 15, 15, 15, 10 and 10 in field
        /// order. Each setter checks its new value against 1 and 100 on its own and does not
        /// compare it with the other widths.
        /// </summary>
        uint m_TriggerValueColumnWidth = 10;
        uint m_AlarmAckColumnWidth = 10;
        uint m_AlarmOccurTimeColumnWidth = 15;
        uint m_AlarmOccurDateColumnWidth = 15;
        uint m_AlarmAckTimeColumnWidth = 15;
        uint m_AlarmAckDateColumnWidth = 15;
        uint m_AlarmInactiveTimeColumnWidth = 10;
        uint m_AlarmInactiveDateColumnWidth = 10;

        // Show active alarm (Quality)
        string m_showActiveAlarmOnlyStatusTag = String.Empty;

        /// <summary>
        /// Passes the hosting user control to the Table base; all fields keep the initial values
        /// declared above.
        /// </summary>
        public MOAlarmList(UserControl device)
            : base(device)
        {
        }

        /// <summary>
        /// A platform of 0 hides ShowActiveAlarmOnlyStatus_tag from the property grid and any other
        /// value shows it. The base update runs afterwards and applies its own version-dependent
        /// changes.
        /// </summary>
        public override void UpdateAttribuetDynamicByVersion(int platform)
        {
            // Show Active Alarm Only Status(Alarm List) is only for VC
            UpdateBrowsableAttribute("ShowActiveAlarmOnlyStatus_tag", (platform != 0));

            base.UpdateAttribuetDynamicByVersion(platform);
        }

        #region Appearance

        /// <summary>
        /// Shown as a boolean string through BooleanStringConverter, with a runtime name equal to
        /// the property name; a failed SetValue surfaces as an Exception, so the designer sees the
        /// failure.
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "HeaderWordWrap")]
        [RuntimeProperty(Name = "HeaderWordWrap")]
        // Header Text Word Wrapping
        public bool HeaderWordWrap
        {
            get
            {
                return m_HeaderWordWrap;
            }

            set
            {
                if (!SetValue(ref m_HeaderWordWrap, value, "HeaderWordWrap"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Changing this flag does not refresh the property browser, and CheckPropertiesDependency
        /// never consults it, so no other property's editability depends on it.
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "UseAlarmColors")]
        [RuntimeProperty(Name = "UseAlarmColors")]
        public bool UseAlarmColors
        {
            get
            {
                return m_UseAlarmColors;
            }

            set
            {
                if (!SetValue(ref m_UseAlarmColors, value, "UseAlarmColors"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        #endregion


        #region Animation

        /// <summary>
        /// Chosen through TagListEditor and displayed by TagConverter. Its RuntimeProperty name
        /// differs from the C# property name, so renaming the property must leave that attribute
        /// value as it stands.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]
        [Editor(typeof(TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [RuntimeProperty(Name = "Visible..snk")]
        // Tag
        public string VisibilityTag
        {
            get
            {
                return m_VisibilityTag;
            }

            set
            {
                if (!SetValue(ref m_VisibilityTag, value, "VisibilityTag"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        #endregion

        #region Alarm History


        /// <summary>
        /// Gates TriggerValueHeader and TriggerValueColumnWidth in the grid and starts false, so
        /// both begin read-only.
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DisplayTriggerValueColumn")]
        [RuntimeProperty(Name = "TriggerValueColumnStatus")]
        public bool TriggerValueColumnStatus
        {
            get
            {
                return m_TriggerValueColumnStatus;
            }

            set
            {
                if (!SetValue(ref m_TriggerValueColumnStatus, value, "TriggerValueColumnStatus"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }

                // The refresh runs only when UpdateRuntime is true and only after the new value is
                // stored, so a re-query of GetProperties sees the new flag and flips the paired
                // header and width between editable and read-only.
                if (UpdateRuntime)
                {
                    m_DevDataSvc.RefreshPropertyBrowser();
                }
            }
        }

        /// <summary>
        /// Gates AlarmAckHeader and AlarmAckColumnWidth and starts false, like the trigger value
        /// flag.
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DisplayAlarmAckColumn")]
        [RuntimeProperty(Name = "AlarmAckColumnStatus")]
        public bool AlarmAckColumnStatus
        {
            get
            {
                return m_AlarmAckColumnStatus;
            }

            set
            {
                if (!SetValue(ref m_AlarmAckColumnStatus, value, "AlarmAckColumnStatus"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }

                // Same refresh step as the other column flags: it comes after SetValue so
                // CheckPropertiesDependency reads the updated field.
                if (UpdateRuntime)
                {
                    m_DevDataSvc.RefreshPropertyBrowser();
                }
            }
        }

        /// <summary>
        /// Gates the occurrence time header and width; it starts true, so those two are editable by
        /// default.
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DisplayAlarmOccurrenceTime")]
        [RuntimeProperty(Name = "AlarmOccurTimeColumnStatus")]
        public bool AlarmOccurTimeColumnStatus
        {
            get
            {
                return m_AlarmOccurTimeColumnStatus;
            }

            set
            {
                if (!SetValue(ref m_AlarmOccurTimeColumnStatus, value, "AlarmOccurTimeColumnStatus"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }

                if (UpdateRuntime)
                {
                    m_DevDataSvc.RefreshPropertyBrowser();
                }
            }
        }

        /// <summary>
        /// Gates AlarmOccurDateHeader and AlarmOccurDateColumnWidth; starts true.
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DisplayAlarmOccurrenceDate")]
        [RuntimeProperty(Name = "AlarmOccurDateColumnStatus")]
        public bool AlarmOccurDateColumnStatus
        {
            get
            {
                return m_AlarmOccurDateColumnStatus;
            }

            set
            {
                if (!SetValue(ref m_AlarmOccurDateColumnStatus, value, "AlarmOccurDateColumnStatus"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }

                if (UpdateRuntime)
                {
                    m_DevDataSvc.RefreshPropertyBrowser();
                }
            }
        }

        /// <summary>
        /// Gates AlarmAckTimeHeader and AlarmAckTimeColumnWidth; starts true.
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DisplayAlarmAckTime")]
        [RuntimeProperty(Name = "AlarmAckTimeColumnStatus")]
        public bool AlarmAckTimeColumnStatus
        {
            get
            {
                return m_AlarmAckTimeColumnStatus;
            }

            set
            {
                if (!SetValue(ref m_AlarmAckTimeColumnStatus, value, "AlarmAckTimeColumnStatus"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }

                if (UpdateRuntime)
                {
                    m_DevDataSvc.RefreshPropertyBrowser();
                }
            }
        }

        /// <summary>
        /// Gates AlarmAckDateHeader and AlarmAckDateColumnWidth; starts true.
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DisplayAlarmAckDate")]
        [RuntimeProperty(Name = "AlarmAckDateColumnStatus")]
        public bool AlarmAckDateColumnStatus
        {
            get
            {
                return m_AlarmAckDateColumnStatus;
            }

            set
            {
                if (!SetValue(ref m_AlarmAckDateColumnStatus, value, "AlarmAckDateColumnStatus"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }

                if (UpdateRuntime)
                {
                    m_DevDataSvc.RefreshPropertyBrowser();
                }
            }
        }


        /// <summary>
        /// Gates the inactive time header and width; starts false, so both are read-only until it
        /// is switched on.
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DisplayAlarmInactiveTime")]
        [RuntimeProperty(Name = "AlarmInactiveTimeColumnStatus")]
        public bool AlarmInactiveTimeColumnStatus
        {
            get
            {
                return m_AlarmInactiveTimeColumnStatus;
            }

            set
            {
                if (!SetValue(ref m_AlarmInactiveTimeColumnStatus, value, "AlarmInactiveTimeColumnStatus"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }

                if (UpdateRuntime)
                {
                    m_DevDataSvc.RefreshPropertyBrowser();
                }
            }
        }

        /// <summary>
        /// Gates the inactive date header and width; starts false, matching the inactive time flag.
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DisplayAlarmInactiveDate")]
        [RuntimeProperty(Name = "AlarmInactiveDateColumnStatus")]
        public bool AlarmInactiveDateColumnStatus
        {
            get
            {
                return m_AlarmInactiveDateColumnStatus;
            }

            set
            {
                if (!SetValue(ref m_AlarmInactiveDateColumnStatus, value, "AlarmInactiveDateColumnStatus"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }

                if (UpdateRuntime)
                {
                    m_DevDataSvc.RefreshPropertyBrowser();
                }
            }
        }

        /// <summary>
        /// The only header that declares VariableTextEditor directly. No flag governs the message
        /// column, so CheckPropertiesDependency passes this header and its width through unchanged
        /// and they are always editable.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AlarmMessageHeader")]
        [Editor(typeof(VariableTextEditor), typeof(UITypeEditor))]
        [RuntimeProperty(Name = "AlarmMessageHeader")]
        public string AlarmMessageHeader
        {
            get
            {
                return m_AlarmMessageHeader;
            }

            set
            {
                // ValidLength may cut the text and show a warning dialog before anything is
                // stored, so the stored header can be shorter than what was entered; null is
                // stored as an empty string.
                string text = ValidLength(value);

                if (!SetValue(ref m_AlarmMessageHeader, text, "AlarmMessageHeader"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// No editor is declared here. When TriggerValueColumnStatus is true, UpdateAttributeList
        /// adds VariableTextEditor to this property; when it is false, the grid gets a read-only
        /// descriptor instead.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "TriggerValueHeader")]
        [RuntimeProperty(Name = "TriggerValueHeader")]
        public string TriggerValueHeader
        {
            get
            {
                return m_TriggerValueHeader;
            }

            set
            {
                string text = ValidLength(value);

                if (!SetValue(ref m_TriggerValueHeader, text, "TriggerValueHeader"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Editable in the grid only while AlarmAckColumnStatus is true. The setter itself does not
        /// check the flag, so code that assigns it directly still changes the value.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AlarmAckHeader")]
        [RuntimeProperty(Name = "AlarmAckHeader")]
        public string AlarmAckHeader
        {
            get
            {
                return m_AlarmAckHeader;
            }

            set
            {
                string text = ValidLength(value);

                if (!SetValue(ref m_AlarmAckHeader, text, "AlarmAckHeader"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Read-only in the grid while AlarmOccurTimeColumnStatus is false; text over 255
        /// characters is cut with a warning.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AlarmOccurrenceTimeHeader")]
        [RuntimeProperty(Name = "AlarmOccurTimeHeader")]
        public string AlarmOccurTimeHeader
        {
            get
            {
                return m_AlarmOccurTimeHeader;
            }

            set
            {
                string text = ValidLength(value);

                if (!SetValue(ref m_AlarmOccurTimeHeader, text, "AlarmOccurTimeHeader"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Tied to AlarmOccurDateColumnStatus in CheckPropertiesDependency; same length handling as
        /// the other headers.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AlarmOccurrenceDateHeader")]
        [RuntimeProperty(Name = "AlarmOccurDateHeader")]
        public string AlarmOccurDateHeader
        {
            get
            {
                return m_AlarmOccurDateHeader;
            }

            set
            {
                string text = ValidLength(value);

                if (!SetValue(ref m_AlarmOccurDateHeader, text, "AlarmOccurDateHeader"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Tied to AlarmAckTimeColumnStatus; gains VariableTextEditor only while that flag is true.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AlarmAckTimeHeader")]
        [RuntimeProperty(Name = "AlarmAckTimeHeader")]
        public string AlarmAckTimeHeader
        {
            get
            {
                return m_AlarmAckTimeHeader;
            }

            set
            {
                string text = ValidLength(value);

                if (!SetValue(ref m_AlarmAckTimeHeader, text, "AlarmAckTimeHeader"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Tied to AlarmAckDateColumnStatus; same truncation and failure handling as the other
        /// headers.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AlarmAckDateHeader")]
        [RuntimeProperty(Name = "AlarmAckDateHeader")]
        public string AlarmAckDateHeader
        {
            get
            {
                return m_AlarmAckDateHeader;
            }

            set
            {
                string text = ValidLength(value);

                if (!SetValue(ref m_AlarmAckDateHeader, text, "AlarmAckDateHeader"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Tied to AlarmInactiveTimeColumnStatus, which starts false, so this header begins
        /// read-only.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AlarmInactiveTimeHeader")]
        [RuntimeProperty(Name = "AlarmInactiveTimeHeader")]
        public string AlarmInactiveTimeHeader
        {
            get
            {
                return m_AlarmInactiveTimeHeader;
            }

            set
            {
                string text = ValidLength(value);

                if (!SetValue(ref m_AlarmInactiveTimeHeader, text, "AlarmInactiveTimeHeader"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Tied to AlarmInactiveDateColumnStatus, which also starts false.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AlarmInactiveDateHeader")]
        [RuntimeProperty(Name = "AlarmInactiveDateHeader")]
        public string AlarmInactiveDateHeader
        {
            get
            {
                return m_AlarmInactiveDateHeader;
            }

            set
            {
                string text = ValidLength(value);

                if (!SetValue(ref m_AlarmInactiveDateHeader, text, "AlarmInactiveDateHeader"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Defaults to 30 percent, the widest default, and is always editable because no column
        /// flag governs it.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AlarmMessageColumnWidthPercent")]
        [RuntimeProperty(Name = "AlarmMessageColumnWidth")]
        public uint AlarmMessageColumnWidth
        {
            get
            {
                return m_AlarmMessageColumnWidth;
            }

            set
            {
                // The bounds 1 and 100 are checked before SetValue, so validation comes ahead of
                // the store; for example, 0 and 101 both fall outside the bounds passed in.
                ValidateWholeNumber<uint>(1, 100, value);

                if (!SetValue(ref m_AlarmMessageColumnWidth, value, "AlarmMessageColumnWidth"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Defaults to 10; read-only while TriggerValueColumnStatus is false, and when editable it
        /// also receives VariableTextEditor from UpdateAttributeList.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "TriggerValueColumnWidthPercent")]
        [RuntimeProperty(Name = "TriggerValueColumnWidth")]
        public uint TriggerValueColumnWidth
        {
            get
            {
                return m_TriggerValueColumnWidth;
            }

            set
            {
                ValidateWholeNumber<uint>(1, 100, value);

                if (!SetValue(ref m_TriggerValueColumnWidth, value, "TriggerValueColumnWidth"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Defaults to 10 and follows AlarmAckColumnStatus for editability.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AlarmAckColumnWidthPercent")]
        [RuntimeProperty(Name = "AlarmAckColumnWidth")]
        public uint AlarmAckColumnWidth
        {
            get
            {
                return m_AlarmAckColumnWidth;
            }

            set
            {
                ValidateWholeNumber<uint>(1, 100, value);

                if (!SetValue(ref m_AlarmAckColumnWidth, value, "AlarmAckColumnWidth"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Defaults to 15 and follows AlarmOccurTimeColumnStatus, which starts true.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AlarmOccurTimeColumnWidthPercent")]
        [RuntimeProperty(Name = "AlarmOccurTimeColumnWidth")]
        public uint AlarmOccurTimeColumnWidth
        {
            get
            {
                return m_AlarmOccurTimeColumnWidth;
            }

            set
            {
                ValidateWholeNumber<uint>(1, 100, value);

                if (!SetValue(ref m_AlarmOccurTimeColumnWidth, value, "AlarmOccurTimeColumnWidth"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Defaults to 15 and follows AlarmOccurDateColumnStatus.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AlarmOccurDateColumnWidthPercent")]
        [RuntimeProperty(Name = "AlarmOccurDateColumnWidth")]
        public uint AlarmOccurDateColumnWidth
        {
            get
            {
                return m_AlarmOccurDateColumnWidth;
            }

            set
            {
                ValidateWholeNumber<uint>(1, 100, value);

                if (!SetValue(ref m_AlarmOccurDateColumnWidth, value, "AlarmOccurDateColumnWidth"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Defaults to 15 and follows AlarmAckTimeColumnStatus.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AlarmAckTimeColumnWidthPercent")]
        [RuntimeProperty(Name = "AlarmAckTimeColumnWidth")]
        public uint AlarmAckTimeColumnWidth
        {
            get
            {
                return m_AlarmAckTimeColumnWidth;
            }

            set
            {
                ValidateWholeNumber<uint>(1, 100, value);

                if (!SetValue(ref m_AlarmAckTimeColumnWidth, value, "AlarmAckTimeColumnWidth"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Defaults to 15 and follows AlarmAckDateColumnStatus.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AlarmAckDateColumnWidthPercent")]
        [RuntimeProperty(Name = "AlarmAckDateColumnWidth")]
        public uint AlarmAckDateColumnWidth
        {
            get
            {
                return m_AlarmAckDateColumnWidth;
            }

            set
            {
                ValidateWholeNumber<uint>(1, 100, value);

                if (!SetValue(ref m_AlarmAckDateColumnWidth, value, "AlarmAckDateColumnWidth"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Defaults to 10 and follows AlarmInactiveTimeColumnStatus, which starts false.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AlarmInactiveTimeColumnWidthPercent")]
        [RuntimeProperty(Name = "AlarmInactiveTimeColumnWidth")]
        public uint AlarmInactiveTimeColumnWidth
        {
            get
            {
                return m_AlarmInactiveTimeColumnWidth;
            }

            set
            {
                ValidateWholeNumber<uint>(1, 100, value);

                if (!SetValue(ref m_AlarmInactiveTimeColumnWidth, value, "AlarmInactiveTimeColumnWidth"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Defaults to 10 and follows AlarmInactiveDateColumnStatus, which starts false.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AlarmInactiveDateColumnWidthPercent")]
        [RuntimeProperty(Name = "AlarmInactiveDateColumnWidth")]
        public uint AlarmInactiveDateColumnWidth
        {
            get
            {
                return m_AlarmInactiveDateColumnWidth;
            }

            set
            {
                ValidateWholeNumber<uint>(1, 100, value);

                if (!SetValue(ref m_AlarmInactiveDateColumnWidth, value, "AlarmInactiveDateColumnWidth"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Edited through ColorEditor and shown through ColorConverter, but stored as a raw uint;
        /// no column flag gates any colour property, so all twelve stay editable.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "InactiveNoAckReqForeColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "InactiveNoAckReqForeColor")]
        public uint InactiveNoAckReqForeColor
        {
            get
            {
                return m_InactiveNoAckReqForeColor;
            }

            set
            {
                // ValidateColor sees the raw value before SetValue, the same order used by every
                // colour setter.
                ValidateColor(value);

                if (!SetValue(ref m_InactiveNoAckReqForeColor, value, "InactiveNoAckReqForeColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        /// <summary>
        /// Background partner of the foreground colour above for the same inactive state.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "InactiveNoAckReqBackColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "InactiveNoAckReqBackColor")]
        public uint InactiveNoAckReqBackColor
        {
            get
            {
                return m_InactiveNoAckReqBackColor;
            }

            set
            {
                ValidateColor(value);

                if (!SetValue(ref m_InactiveNoAckReqBackColor, value, "InactiveNoAckReqBackColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Foreground colour for the active state in the NoAckReq group.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ActiveNoAckReqForeColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "ActiveNoAckReqForeColor")]
        public uint ActiveNoAckReqForeColor
        {
            get
            {
                return m_ActiveNoAckReqForeColor;
            }

            set
            {
                ValidateColor(value);

                if (!SetValue(ref m_ActiveNoAckReqForeColor, value, "ActiveNoAckReqForeColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        /// <summary>
        /// Background partner for the active NoAckReq state.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ActiveNoAckReqBackColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "ActiveNoAckReqBackColor")]
        public uint ActiveNoAckReqBackColor
        {
            get
            {
                return m_ActiveNoAckReqBackColor;
            }

            set
            {
                ValidateColor(value);

                if (!SetValue(ref m_ActiveNoAckReqBackColor, value, "ActiveNoAckReqBackColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Foreground colour for the inactive state in the AckReqNotRec group.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "InactiveAckReqNotRecForeColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "InactiveAckReqNotRecForeColor")]
        public uint InactiveAckReqNotRecForeColor
        {
            get
            {
                return m_InactiveAckReqNotRecForeColor;
            }

            set
            {
                ValidateColor(value);

                if (!SetValue(ref m_InactiveAckReqNotRecForeColor, value, "InactiveAckReqNotRecForeColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        /// <summary>
        /// Background partner for the inactive AckReqNotRec state.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "InactiveAckReqNotRecBackColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "InactiveAckReqNotRecBackColor")]
        public uint InactiveAckReqNotRecBackColor
        {
            get
            {
                return m_InactiveAckReqNotRecBackColor;
            }

            set
            {
                ValidateColor(value);

                if (!SetValue(ref m_InactiveAckReqNotRecBackColor, value, "InactiveAckReqNotRecBackColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Foreground colour for the active state in the AckReqNotRec group.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ActiveAckReqNotRecForeColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "ActiveAckReqNotRecForeColor")]
        public uint ActiveAckReqNotRecForeColor
        {
            get
            {
                return m_ActiveAckReqNotRecForeColor;
            }

            set
            {
                ValidateColor(value);

                if (!SetValue(ref m_ActiveAckReqNotRecForeColor, value, "ActiveAckReqNotRecForeColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        /// <summary>
        /// Background partner for the active AckReqNotRec state.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ActiveAckReqNotRecBackColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "ActiveAckReqNotRecBackColor")]
        public uint ActiveAckReqNotRecBackColor
        {
            get
            {
                return m_ActiveAckReqNotRecBackColor;
            }

            set
            {
                ValidateColor(value);

                if (!SetValue(ref m_ActiveAckReqNotRecBackColor, value, "ActiveAckReqNotRecBackColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Foreground colour for the inactive state in the AckReqRec group.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "InactiveAckReqRecForeColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "InactiveAckReqRecForeColor")]
        public uint InactiveAckReqRecForeColor
        {
            get
            {
                return m_InactiveAckReqRecForeColor;
            }

            set
            {
                ValidateColor(value);

                if (!SetValue(ref m_InactiveAckReqRecForeColor, value, "InactiveAckReqRecForeColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        /// <summary>
        /// Background partner for the inactive AckReqRec state.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "InactiveAckReqRecBackColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "InactiveAckReqRecBackColor")]
        public uint InactiveAckReqRecBackColor
        {
            get
            {
                return m_InactiveAckReqRecBackColor;
            }

            set
            {
                ValidateColor(value);

                if (!SetValue(ref m_InactiveAckReqRecBackColor, value, "InactiveAckReqRecBackColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Foreground colour for the active state in the AckReqRec group.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ActiveAckReqRecForeColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "ActiveAckReqRecForeColor")]
        public uint ActiveAckReqRecForeColor
        {
            get
            {
                return m_ActiveAckReqRecForeColor;
            }

            set
            {
                ValidateColor(value);

                if (!SetValue(ref m_ActiveAckReqRecForeColor, value, "ActiveAckReqRecForeColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        /// <summary>
        /// Background partner for the active AckReqRec state; zero until set, like every colour
        /// field.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ActiveAckReqRecBackColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "ActiveAckReqRecBackColor")]
        public uint ActiveAckReqRecBackColor
        {
            get
            {
                return m_ActiveAckReqRecBackColor;
            }

            set
            {
                ValidateColor(value);

                if (!SetValue(ref m_ActiveAckReqRecBackColor, value, "ActiveAckReqRecBackColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        // Show Active Alarms Only - Quality
        [Browsable(true)]
        [Editor(typeof(TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "AlarmHistory")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ShowActiveAlarmOnly")]
        [RuntimeProperty(Name = "ShowActiveAlarmOnlyStatus..snk")]
        public string ShowActiveAlarmOnlyStatus_tag
        {
            get
            {
                return m_showActiveAlarmOnlyStatusTag;
            }

            // Browsable is declared true, but UpdateAttribuetDynamicByVersion overrides it per
            // platform. Unlike the header setters, no length check runs here before SetValue.
            set
            {
                if (!SetValue(ref m_showActiveAlarmOnlyStatusTag, value, "ShowActiveAlarmOnlyStatus_tag"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns the localized display name for this device type from the string resources.
        /// </summary>
        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MOAlarmList;
        }

        /// <summary>
        /// Passing true to TypeDescriptor.GetProperties skips custom type description, so the
        /// lookup reads the declared properties without calling back into these overrides; the
        /// result is then filtered by column flags.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return CheckPropertiesDependency(TypeDescriptor.GetProperties(this, attributes, true));
        }

        /// <summary>
        /// Same path as the attribute-filtered overload, without an attribute filter.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties()
        {
            return CheckPropertiesDependency(TypeDescriptor.GetProperties(this, true));
        }

        /// <summary>
        /// Builds the property list shown in the grid. Each of eight header and width pairs depends
        /// on its column flag: when the flag is true, the property is wrapped in
        /// PropertyDescriptorEx with VariableTextEditor added; when it is false, it is wrapped in
        /// ReadOnlyPropertyDescriptor. With the default flags, the trigger value, acknowledgement,
        /// inactive time and inactive date pairs come out read-only, while the occurrence and
        /// acknowledgement time and date pairs are editable.
        /// </summary>
        private PropertyDescriptorCollection CheckPropertiesDependency(PropertyDescriptorCollection properties)
        {
            List<PropertyDescriptor> outproperties = new List<PropertyDescriptor>();
            // Input order is kept, and each incoming property produces exactly one outgoing
            // descriptor, so nothing is dropped or duplicated.
            foreach (PropertyDescriptor prop in properties)
            {
                // Example: TriggerValueColumnStatus starts false, so both TriggerValueHeader and
                // TriggerValueColumnWidth take the read-only branch until the flag is set.
                if (prop.Name == "TriggerValueHeader" || prop.Name == "TriggerValueColumnWidth")
                {
                    if (m_TriggerValueColumnStatus)
                    {
                        outproperties.Add(new PropertyDescriptorEx(prop, UpdateAttributeList(prop)));
                    }
                    else
                    {
                        // In the disabled branch the property is wrapped without the added editor
                        // attribute.
                        outproperties.Add(new ReadOnlyPropertyDescriptor(prop));
                    }
                }
                else if (prop.Name == "AlarmAckHeader" || prop.Name == "AlarmAckColumnWidth")
                {
                    if (m_AlarmAckColumnStatus)
                    {
                        outproperties.Add(new PropertyDescriptorEx(prop, UpdateAttributeList(prop)));
                    }
                    else
                    {
                        outproperties.Add(new ReadOnlyPropertyDescriptor(prop));
                    }
                }
                else if (prop.Name == "AlarmOccurTimeHeader" || prop.Name == "AlarmOccurTimeColumnWidth")
                {
                    if (m_AlarmOccurTimeColumnStatus)
                    {
                        outproperties.Add(new PropertyDescriptorEx(prop, UpdateAttributeList(prop)));
                    }
                    else
                    {
                        outproperties.Add(new ReadOnlyPropertyDescriptor(prop));
                    }
                }
                else if (prop.Name == "AlarmOccurDateHeader" || prop.Name == "AlarmOccurDateColumnWidth")
                {
                    if (m_AlarmOccurDateColumnStatus)
                    {
                        outproperties.Add(new PropertyDescriptorEx(prop, UpdateAttributeList(prop)));
                    }
                    else
                    {
                        outproperties.Add(new ReadOnlyPropertyDescriptor(prop));
                    }
                }
                else if (prop.Name == "AlarmAckTimeHeader" || prop.Name == "AlarmAckTimeColumnWidth")
                {
                    if (m_AlarmAckTimeColumnStatus)
                    {
                        outproperties.Add(new PropertyDescriptorEx(prop, UpdateAttributeList(prop)));
                    }
                    else
                    {
                        outproperties.Add(new ReadOnlyPropertyDescriptor(prop));
                    }
                }
                else if (prop.Name == "AlarmAckDateHeader" || prop.Name == "AlarmAckDateColumnWidth")
                {
                    if (m_AlarmAckDateColumnStatus)
                    {
                        outproperties.Add(new PropertyDescriptorEx(prop, UpdateAttributeList(prop)));
                    }
                    else
                    {
                        outproperties.Add(new ReadOnlyPropertyDescriptor(prop));
                    }
                }

                    // Inactive Time
                else if (prop.Name == "AlarmInactiveTimeHeader" || prop.Name == "AlarmInactiveTimeColumnWidth")
                {
                    if (m_AlarmInactiveTimeColumnStatus)
                    {
                        outproperties.Add(new PropertyDescriptorEx(prop, UpdateAttributeList(prop)));
                    }
                    else
                    {
                        outproperties.Add(new ReadOnlyPropertyDescriptor(prop));
                    }
                }

                // Inactive Date
                else if (prop.Name == "AlarmInactiveDateHeader" || prop.Name == "AlarmInactiveDateColumnWidth")
                {
                    if (m_AlarmInactiveDateColumnStatus)
                    {
                        outproperties.Add(new PropertyDescriptorEx(prop, UpdateAttributeList(prop)));
                    }
                    else
                    {
                        outproperties.Add(new ReadOnlyPropertyDescriptor(prop));
                    }
                }
                else
                {
                    // Everything outside the eight pairs is added as is, including the column
                    // flags, colours, tags, AlarmMessageHeader and AlarmMessageColumnWidth.
                    outproperties.Add(prop);
                }
            }

            // The true argument makes the returned collection itself read-only for callers.
            return new PropertyDescriptorCollection(outproperties.ToArray(), true);
        }

        /// <summary>
        /// Copies every attribute of the given property and appends an EditorAttribute for
        /// VariableTextEditor, returning the combined array for PropertyDescriptorEx.
        /// </summary>
        private static Attribute[] UpdateAttributeList(MemberDescriptor prop)
        {
            EditorAttribute editor = new EditorAttribute(typeof(VariableTextEditor), typeof(UITypeEditor));
            // The editor attribute goes after the copied ones in a new list, so the source
            // descriptor's own attribute collection is left unchanged.
            List<Attribute> result = new List<Attribute>((from Attribute a in prop.Attributes select a)) { editor };
            return result.ToArray();
        }

        /// <summary>
        /// Normalizes a header text. Null becomes an empty string, text of up to 255 characters is
        /// returned unchanged, and longer text is cut to its first 255 characters after a warning
        /// dialog is shown.
        /// </summary>
        private static string ValidLength(string value)
        {
            // Mapping null to empty keeps the Length check below from failing and means a stored
            // header is never null.
            string text = value != null ? value : string.Empty;

            if (text.Length <= TEXT_MAXLENGTH)
            {
                return text;
            }
            
            // The message is built from the generic Text label and the 255 limit, not from the
            // entered text itself.
            string message = string.Format(PVcPanelDeviceLibStrRes.TextLengthExceedAndTruncate, PVcPanelDeviceLibStrRes.Text, TEXT_MAXLENGTH);
            // For example, a 300-character input keeps characters 0 to 254 and drops the last 45.
            text = text.Substring(0, TEXT_MAXLENGTH);
                
            // MessageBox.Show is modal, so the setter that called this method waits until the user
            // closes the warning before the truncated text is stored.
            MessageBox.Show(message,
                PVcPanelDeviceLibStrRes.Warning,
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);

            return text;
        }
    }
}
