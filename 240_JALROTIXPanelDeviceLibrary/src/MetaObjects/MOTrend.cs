/*
 * Holds the design-time settings of a trend panel device and checks each one as it is set. Every
 * property setter runs its validation first. It then hands the new value, the backing field and a
 * change name to the base SetValue, and throws a resource-text exception when SetValue returns
 * false. The time span and sample interval setters compare against each other through
 * ConvertToSeconds, but only while UpdateRuntime is true. The TrendPens collection is built in
 * InitMyStates, renamed along with Name, replaced from the pens editor dialog and read to build
 * the pens tooltip, so it must exist before any of those run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MO = JALROTIX.PanelDeviceLibrary.MetaObjects;
using PropComm = JALROTIX.CommonLibrary.Designtime.ComponentModel;
using PropConPanel = JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using System.Drawing.Design;
using PVcDev = JALROTIX.PVcCommonLibrary;
using EDType = JALROTIX.PVcCommonLibrary.Designtime.Enumerations;


namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// Each public property carries a RuntimeProperty name that is spelled out separately and can
    /// differ from the C# name: BackFillStyle, for example, carries ShapeVE.PatternStyle. When
    /// editing, keep the two in step by hand.
    /// </summary>
    public class MOTrend : MetaObject
    {
        /// <summary>
        /// Passes the owning control straight to the base; TrendPens is not assigned here and is
        /// first created by InitMyStates.
        /// </summary>
        public MOTrend(UserControl device)
            : base(device)
        {
        }

        #region Common properties
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Name")]
        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Common")]
        [System.ComponentModel.MergableProperty(false)]
        [PropComm.RuntimeProperty(Name = "Name")]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                // The base stores the name first. The next line reads base.Name back rather than
                // using value, so the pens get whatever name the base ends up holding.
                base.Name = value;
                // Dereferences TrendPens, so setting Name while TrendPens is still null, as it is
                // until InitMyStates or ShowEditor assigns it, throws a NullReferenceException.
                TrendPens.DeviceName = base.Name;
            }
        }
        #endregion Common properties

        #region Appearance properties
        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ForegroundColor")]
        [System.ComponentModel.Editor(typeof(PVcDev.Designtime.ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PVcDev.Designtime.TypeConverters.ColorConverter))]
        [PropComm.RuntimeProperty(Name = "ForeColor")]
        public uint ForeColor
        {
            get { return m_ForeColor; }
            set
            {
                // Runs ahead of SetValue so the colour is checked before anything is stored. The
                // same ValidateColor-then-SetValue order is used by every uint colour property in
                // this class.
                ValidateColor(value);
                // A false result from SetValue becomes an exception carrying SetValueError. Most
                // setters here report a failed store this way; MinValue and MaxValue use
                // TrendSetValueError instead.
                if (!SetValue(ref m_ForeColor, value, "ForeColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        /// <summary>
        /// Colours are kept as uint and default to 0.
        /// </summary>
        private uint m_ForeColor = 0;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundColor")]
        [System.ComponentModel.Editor(typeof(PVcDev.Designtime.ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PVcDev.Designtime.TypeConverters.ColorConverter))]
        [PropComm.RuntimeProperty(Name = "BackColor")]
        public uint BackColor
        {
            get { return m_BackColor; }
            set
            {
                ValidateColor(value);
                if (!SetValue(ref m_BackColor, value, "BackColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private uint m_BackColor = 0;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundFillStyle")]
        [PropComm.RuntimeProperty(Name = "ShapeVE.PatternStyle")]
        public PVcDev.Designtime.Enumerations.EnumPatternStyle BackFillStyle
        {
            get { return m_BackFillStyle; }
            set
            {
                // Enumeration properties such as this one go to SetValue with no separate
                // validation.
                if (!SetValue(ref m_BackFillStyle, value, "BackFillStyle"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        /// <summary>
        /// Defaults to BACKCOLOR.
        /// </summary>
        private PVcDev.Designtime.Enumerations.EnumPatternStyle m_BackFillStyle =
            PVcDev.Designtime.Enumerations.EnumPatternStyle.BACKCOLOR;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundFillColor")]
        [System.ComponentModel.Editor(typeof(PVcDev.Designtime.ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PVcDev.Designtime.TypeConverters.ColorConverter))]
        [PropComm.RuntimeProperty(Name = "ShapeVE.PatternColor")]
        public uint BackFillColor
        {
            get { return m_BackFillColor; }
            set
            {
                ValidateColor(value);
                if (!SetValue(ref m_BackFillColor, value, "BackFillColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private uint m_BackFillColor = 0;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "UseBackgroundColorforBorder")]
        [TypeConverter(typeof(PVcDev.Designtime.TypeConverters.BooleanStringConverter))]
        [PropComm.RuntimeProperty(Name = "BorderIsBackground")]
        public bool BorderIsBackground
        {
            get { return m_BorderIsBackground; }
            set
            {
                // Only stored here; nothing in this class ties this flag to BorderColor.
                if (!SetValue(ref m_BorderIsBackground, value, "BorderIsBackground"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private bool m_BorderIsBackground = false;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderColor")]
        [System.ComponentModel.Editor(typeof(PVcDev.Designtime.ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PVcDev.Designtime.TypeConverters.ColorConverter))]
        [PropComm.RuntimeProperty(Name = "BorderColor")]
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
        private uint m_BorderColor = 0;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderWidth")]
        [PropComm.RuntimeProperty(Name = "BorderWidth")]
        public ushort BorderWidth
        {
            get { return m_BorderWidth; }
            set
            {
                // Bounds 1 and 100 are passed as int while the property is ushort; the default
                // width of 1 sits on the lower bound.
                ValidateWholeNumber(1, 100, value);
                if (!SetValue(ref m_BorderWidth, value, "BorderWidth"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private ushort m_BorderWidth = 1;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderStyle")]
        [PropComm.RuntimeProperty(Name = "BorderStyle")]
        public PVcDev.Designtime.Enumerations.EnumBorderStyle BorderStyle
        {
            get { return m_BorderStyle; }
            set
            {
                if (!SetValue(ref m_BorderStyle, value, "BorderStyle"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        /// <summary>
        /// Defaults to BORDER_LINE.
        /// </summary>
        private PVcDev.Designtime.Enumerations.EnumBorderStyle m_BorderStyle =
            PVcDev.Designtime.Enumerations.EnumBorderStyle.BORDER_LINE;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "CornerRadius")]
        [PropComm.RuntimeProperty(Name = "CornerRadius")]
        public short CornerRadius
        {
            get { return m_CornerRadius; }
            set
            {
                // CornerRadius is a signed short, but the lower bound of 0 passed here excludes
                // negative radii; the default is 0.
                ValidateWholeNumber(0, 9999, value);
                if (!SetValue(ref m_CornerRadius, value, "CornerRadius"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private short m_CornerRadius = 0;
        #endregion Appearance properties

        #region Format properties
        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "GroupSeparator")]
        [PropComm.RuntimeProperty(Name = "GroupDigits")]
        public PVcDev.Designtime.Enumerations.EnumGroupDigits GroupDigits
        {
            get { return m_GroupDigits; }
            set
            {
                // No validation for the grouping choice; it defaults to GROUP_NONE.
                if (!SetValue(ref m_GroupDigits, value, "GroupDigits"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private PVcDev.Designtime.Enumerations.EnumGroupDigits m_GroupDigits =
            PVcDev.Designtime.Enumerations.EnumGroupDigits.GROUP_NONE;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "NegativeNumberFormats")]
        [PropComm.RuntimeProperty(Name = "NegativeNumFormats")]
        public PVcDev.Designtime.Enumerations.EnumNegativeNumberFormats NegativeNumFormats
        {
            get { return m_NegativeNumFormats; }
            set
            {
                if (!SetValue(ref m_NegativeNumFormats, value, "NegativeNumFormats"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        /// <summary>
        /// Defaults to NEG_SYM_FRONT.
        /// </summary>
        private PVcDev.Designtime.Enumerations.EnumNegativeNumberFormats m_NegativeNumFormats =
            PVcDev.Designtime.Enumerations.EnumNegativeNumberFormats.NEG_SYM_FRONT;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "NumberOfDecimalPlaces")]
        [PropComm.RuntimeProperty(Name = "NumDigitsAfterPointSymbol")]
        public uint NumDigitsAfterDecimalPoint
        {
            get { return m_NumDigitsAfterDecimalPoint; }
            set
            {
                // Bounds 0u and 9u allow from none to nine digits after the point; the default of
                // 0 is at the lower end.
                ValidateWholeNumber(0u, 9u, value);
                if (!SetValue(ref m_NumDigitsAfterDecimalPoint, value, "NumDigitsAfterDecimalPoint"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private uint m_NumDigitsAfterDecimalPoint = 0;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "LeadingZero")]
        [TypeConverter(typeof(PVcDev.Designtime.TypeConverters.BooleanStringConverter))]
        [PropComm.RuntimeProperty(Name = "LeadingZero")]
        public bool LeadingZero
        {
            get { return m_LeadingZero; }
            set
            {
                if (!SetValue(ref m_LeadingZero, value, "LeadingZero"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        /// <summary>
        /// The only boolean in this class that defaults to true.
        /// </summary>
        private bool m_LeadingZero = true;
        #endregion Format properties

        #region Trend properties
        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "LogFileLocation")]
        [PropComm.RuntimeProperty(Name = "LogConfig")]
        public PVcDev.Designtime.Enumerations.EnumLogConfig LogConfig
        {
            get { return m_LogConfig; }
            set
            {
                if (!SetValue(ref m_LogConfig, value, "LogConfig"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        /// <summary>
        /// Defaults to NO_LOGGING.
        /// </summary>
        private PVcDev.Designtime.Enumerations.EnumLogConfig m_LogConfig = EDType.EnumLogConfig.NO_LOGGING;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "LogTriggerTag")]
        [System.ComponentModel.Editor(typeof(JALROTIX.CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PropConPanel.TagConverter))]
        [PropComm.RuntimeProperty(Name = "LogTag")]
        public string LogTag
        {
            get { return m_LogTag; }
            set
            {                
                // The tag name is handed to SetValue as given with no check in this setter; the
                // default is an empty string.
                if (!SetValue(ref m_LogTag, value, "LogTag"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private string m_LogTag = string.Empty;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "NumberofEventsPerPen")]
        [PropComm.RuntimeProperty(Name = "NumEventsPerPen")]
        public uint NumEventsPerPen
        {
            get { return m_NumEventsPerPen; }
            set
            {
                // Bounds are 1u and 500u; the default of 11 lies between them.
                ValidateWholeNumber(1u, 500u, value);                
                if (!SetValue(ref m_NumEventsPerPen, value, "NumEventsPerPen"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private uint m_NumEventsPerPen = 11;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AutoscrollConfiguration")]
        [PropComm.RuntimeProperty(Name = "AutoScrollConfig")]
        public PVcDev.Designtime.Enumerations.EnumPenActionWhenFull AutoScrollConfig
        {
            get { return m_AutoScrollConfig; }
            set
            {
                if (!SetValue(ref m_AutoScrollConfig, value, "AutoScrollConfig"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        /// <summary>
        /// Defaults to REMOVE_ONE_THEN_ADD.
        /// </summary>
        private PVcDev.Designtime.Enumerations.EnumPenActionWhenFull m_AutoScrollConfig =
            PVcDev.Designtime.Enumerations.EnumPenActionWhenFull.REMOVE_ONE_THEN_ADD;

        /// <summary>
        /// Plain auto-property with no attributes or validation. It is assigned by InitMyStates and
        /// ShowEditor and read by the Name setter and GetTooltipInfo, each of which dereferences it
        /// without a null check.
        /// </summary>
        public TrendPens TrendPens { get; set; }

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "UpdateWhileOffScreen")]
        [TypeConverter(typeof(PVcDev.Designtime.TypeConverters.BooleanStringConverter))]
        [PropComm.RuntimeProperty(Name = "UpdateWhileOffScreen")]
        public bool UpdateWhileOffScreen
        {
            get { return m_UpdateWhileOffScreen; }
            set
            {
                if (!SetValue(ref m_UpdateWhileOffScreen, value, "UpdateWhileOffScreen"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private bool m_UpdateWhileOffScreen = false;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "MinimumValue")]
        [PropComm.RuntimeProperty(Name = "MinValue")]
        public double MinValue
        {
            get { return m_MinValue; }
            set
            {
                // MinValue and MaxValue report a failed store with TrendSetValueError rather than
                // SetValueError.
                if (!SetValue(ref m_MinValue, value, "MinValue"))
                    throw new Exception(PVcPanelDeviceLibStrRes.TrendSetValueError);
            }
        }
        /// <summary>
        /// Together with MaxValue this gives a default scale of 0 to 100.
        /// </summary>
        private double m_MinValue = 0;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "MaximumValue")]
        [PropComm.RuntimeProperty(Name = "MaxValue")]
        public double MaxValue
        {
            get { return m_MaxValue; }
            set
            {
                if (!SetValue(ref m_MaxValue, value, "MaxValue"))
                    throw new Exception(PVcPanelDeviceLibStrRes.TrendSetValueError);
            }
        }
        private double m_MaxValue = 100;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Timespan")]
        [PropComm.RuntimeProperty(Name = "TimeSpan")]
        public uint Timespan
        {
            get { return m_TimeSpan; }
            set
            {
                // Range and ordering checks run only while UpdateRuntime is true; otherwise the
                // value goes straight to SetValue unchecked.
                if (UpdateRuntime)
                {
                    // The lower bound of 1u rules out a span of 0.
                    ValidateWholeNumber(1u, uint.MaxValue, value);
                    // The new count is taken with the current unit and compared in seconds against
                    // the current sample interval, and equal also throws. With the defaults, 1
                    // MINUTES is 60 s against 1 SECONDS of 1 s, so 60 > 1 passes. A span of 1
                    // while the unit is SECONDS would give 1 <= 1 and throw.
                    if (ConvertToSeconds(m_TimeSpanUnit, value) <= ConvertToSeconds(m_SampleIntervalUnit, m_SampleInterval))
                        throw new Exception(PVcPanelDeviceLibStrRes.TrendTimespanMustBeGreaterThanSampleInterval);
                }
                    
                if (!SetValue(ref m_TimeSpan, value, "Timespan"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        /// <summary>
        /// A default of 1, read with the MINUTES default unit, gives a one-minute span.
        /// </summary>
        private uint m_TimeSpan = 1;
        
        
        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "TimespanUnit")]
        [PropComm.RuntimeProperty(Name = "TimeSpanUnit")]
        public PVcDev.Designtime.Enumerations.EnumTimeUnit TimeSpanUnit
        {
            get { return m_TimeSpanUnit; }
            set
            {
                // Changing the unit keeps the current count. With span 1 and interval 1 SECONDS,
                // switching from MINUTES to SECONDS gives 1 <= 1 and throws, so shrinking the span
                // may need the interval lowered first.
                if (UpdateRuntime && ConvertToSeconds(value, m_TimeSpan) <= ConvertToSeconds(m_SampleIntervalUnit, m_SampleInterval))
                    throw new Exception(PVcPanelDeviceLibStrRes.TrendTimespanMustBeGreaterThanSampleInterval);
                if (!SetValue(ref m_TimeSpanUnit, value, "TimeSpanUnit"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private PVcDev.Designtime.Enumerations.EnumTimeUnit m_TimeSpanUnit = EDType.EnumTimeUnit.MINUTES;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "SampleInterval")]
        [PropComm.RuntimeProperty(Name = "SampleInterval")]
        public uint SampleInterval
        {
            get { return m_SampleInterval; }
            set
            {
                // Same gating as Timespan: the checks run only while UpdateRuntime is true.
                if (UpdateRuntime)
                {
                    ValidateWholeNumber(1u, uint.MaxValue, value);
                    // Mirrors the Timespan check from the other side: the interval in seconds must
                    // be strictly less than the span. With span 1 MINUTES (60 s), an interval of
                    // 59 SECONDS passes and 60 throws.
                    if (ConvertToSeconds(m_SampleIntervalUnit, value) >= ConvertToSeconds(m_TimeSpanUnit, m_TimeSpan))
                        throw new Exception(PVcPanelDeviceLibStrRes.TrendSampleIntervalMustBeLessThanTimespan);
                }
                
                if (!SetValue(ref m_SampleInterval, value, "SampleInterval"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private uint m_SampleInterval = 1;
        
        
        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "SampleIntervalUnit")]
        [PropComm.RuntimeProperty(Name = "SampleIntervalUnit")]
        public PVcDev.Designtime.Enumerations.EnumTimeUnit SampleIntervalUnit
        {
            get { return m_SampleIntervalUnit; }
            set
            {
                // Switching the interval unit from SECONDS to MINUTES with interval 1 and span 1
                // MINUTES gives 60 >= 60 and throws. No range check on the count is made here,
                // since the count is not changing.
                if (UpdateRuntime && ConvertToSeconds(value, m_SampleInterval) >= ConvertToSeconds(m_TimeSpanUnit, m_TimeSpan))
                    throw new Exception(PVcPanelDeviceLibStrRes.TrendSampleIntervalMustBeLessThanTimespan);
                if (!SetValue(ref m_SampleIntervalUnit, value, "SampleIntervalUnit"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private PVcDev.Designtime.Enumerations.EnumTimeUnit m_SampleIntervalUnit = EDType.EnumTimeUnit.SECONDS;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ReferenceLineColor")]
        [System.ComponentModel.Editor(typeof(PVcDev.Designtime.ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PVcDev.Designtime.TypeConverters.ColorConverter))]
        [PropComm.RuntimeProperty(Name = "RefLinesColor")]
        public uint RefLinesColor
        {
            get { return m_RefLinesColor; }
            set
            {
                ValidateColor(value);
                if (!SetValue(ref m_RefLinesColor, value, "RefLinesColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private uint m_RefLinesColor = 0;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "NumberofHorizontalReferenceLines")]
        [PropComm.RuntimeProperty(Name = "NumHorizRefLines")]
        public uint NumHorizRefLines
        {
            get { return m_NumHorizRefLines; }
            set
            {
                // Reference line counts and axis label counts all share bounds 0u and 100u, so a
                // count of zero passes these checks.
                ValidateWholeNumber(0u, 100u, value);
                if (!SetValue(ref m_NumHorizRefLines, value, "NumHorizRefLines"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private uint m_NumHorizRefLines = 1;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "NumberofVerticalReferenceLines")]
        [PropComm.RuntimeProperty(Name = "NumVertRefLines")]
        public uint NumVertRefLines
        {
            get { return m_NumVertRefLines; }
            set
            {
                ValidateWholeNumber(0u, 100u, value);
                if (!SetValue(ref m_NumVertRefLines, value, "NumVertRefLines"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private uint m_NumVertRefLines = 1;
        
        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "NumberofYaxisLabels")]
        [PropComm.RuntimeProperty(Name = "NumYAxisLabels")]
        public uint NumYAxisLabels
        {
            get { return m_NumYAxisLabels; }
            set
            {
                ValidateWholeNumber(0u, 100u, value);
                if (!SetValue(ref m_NumYAxisLabels, value, "NumYAxisLabels"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        /// <summary>
        /// Label counts default to 3, and reference line counts default to 1.
        /// </summary>
        private uint m_NumYAxisLabels = 3;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "NumberofXaxisLabels")]
        [PropComm.RuntimeProperty(Name = "NumXAxisLabels")]
        public uint NumXAxisLabels
        {
            get { return m_NumXAxisLabels; }
            set
            {
                ValidateWholeNumber(0u, 100u, value);
                if (!SetValue(ref m_NumXAxisLabels, value, "NumXAxisLabels"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private uint m_NumXAxisLabels = 3;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "LabelColor")]
        [System.ComponentModel.Editor(typeof(PVcDev.Designtime.ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PVcDev.Designtime.TypeConverters.ColorConverter))]
        [PropComm.RuntimeProperty(Name = "LabelColor")]
        public uint LabelColor
        {
            get { return m_LabelColor; }
            set
            {
                ValidateColor(value);
                if (!SetValue(ref m_LabelColor, value, "LabelColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private uint m_LabelColor = 0;

        /// <summary>
        /// Listed under the Animation category even though it sits in the Trend region. It uses the
        /// same tag list editor and tag converter as LogTag.
        /// </summary>
        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]
        [System.ComponentModel.Editor(typeof(JALROTIX.CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PropConPanel.TagConverter))]
        [PropComm.RuntimeProperty(Name = "Visible..snk")]
        public string VisibilityTag
        {
            get { return m_VisibilityTag; }
            set
            {
                if (!SetValue(ref m_VisibilityTag, value, "VisibilityTag"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private string m_VisibilityTag = string.Empty;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "LabelFontName")]
        [TypeConverter(typeof(PropConPanel.FontNameConverter))]
        [PropComm.RuntimeProperty(Name = "LabelFontName")]
        public string FontName
        {
            get { return m_FontName; }
            set
            {
                // The font name defaults to an empty string and goes to SetValue without a check.
                if (!SetValue(ref m_FontName, value, "FontName"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private string m_FontName = string.Empty;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "LabelFontHeight")]
        [PropComm.RuntimeProperty(Name = "LabelFontHeight")]
        public uint LabelFontHeight
        {
            get { return m_LabelFontHeight; }
            set
            {
                // Font height bounds are 8u and 440u; the default of 14 lies between them.
                ValidateWholeNumber(8u, 440u, value);
                if (!SetValue(ref m_LabelFontHeight, value, "LabelFontHeight"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private uint m_LabelFontHeight = 14;


        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "LabelFontBold")]
        [TypeConverter(typeof(PVcDev.Designtime.TypeConverters.BooleanStringConverter))]
        [PropComm.RuntimeProperty(Name = "LabelFontBold")]
        public bool LabelFontBold
        {
            get { return m_LabelFontBold; }
            set
            {
                if (!SetValue(ref m_LabelFontBold, value, "LabelFontBold"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private bool m_LabelFontBold = false;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "LabelFontItalics")]
        [TypeConverter(typeof(PVcDev.Designtime.TypeConverters.BooleanStringConverter))]
        [PropComm.RuntimeProperty(Name = "LabelFontItalics")]
        public bool LabelFontItalics
        {
            get { return m_LabelFontItalics; }
            set
            {
                if (!SetValue(ref m_LabelFontItalics, value, "LabelFontItalics"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private bool m_LabelFontItalics = false;

        [PropComm.CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
        [PropComm.DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "LabelFontUnderline")]
        [TypeConverter(typeof(PVcDev.Designtime.TypeConverters.BooleanStringConverter))]
        [PropComm.RuntimeProperty(Name = "LabelFontUnderline")]
        public bool LabelFontUnderline
        {
            get { return m_LabelFontUnderline; }
            set
            {
                if (!SetValue(ref m_LabelFontUnderline, value, "LabelFontUnderline"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private bool m_LabelFontUnderline = false;
        #endregion Trend properties

        public override string GetComponentName()
        {
            // Returns the localized name from the string resources, not the class name.
            return PVcPanelDeviceLibStrRes.MOTrend;
        }

        public override void InitMyStates()
        {
            // Base state is set up first. Then a new TrendPens is built for the Trend device type
            // from the base's device id, data service and control, replacing any collection
            // already held.
            base.InitMyStates();
            TrendPens = new TrendPens(DeviceManager.EnumPanelDeviceType.Trend, m_DeviceId,
                m_DevDataSvc, m_Device);
        }

        #region Private methods
        //Helper method to convert all trend related time values to seconds.
        private uint ConvertToSeconds(PVcDev.Designtime.Enumerations.EnumTimeUnit enumUnit, uint value)
        {
            // Starts at 1, so a unit matching none of the cases below is treated as seconds.
            uint time = 1;
            switch (enumUnit)
            {
                case EDType.EnumTimeUnit.DAYS:
                    time = 86400;
                    break;
                case EDType.EnumTimeUnit.HOURS:
                    time = 3600;
                    break;
                case EDType.EnumTimeUnit.MINUTES:
                    time = 60;
                    break;
                case EDType.EnumTimeUnit.SECONDS:
                    time = 1;
                    break;
            }
            // Multiplies the count by seconds per unit in uint arithmetic: 5 HOURS gives 5 * 3600
            // = 18000, and 2 DAYS gives 172800.
            return value * time;
        }
        #endregion Private methods

        public override void ShowEditor()
        {
            // The dialog is constructed with the current pen collection.
            JALROTIX.PanelDeviceLibrary.Designtime.PensEditorDialog dlg = new JALROTIX.PanelDeviceLibrary.Designtime.PensEditorDialog(TrendPens);
            // Only an OK result copies the dialog's m_TrendPens back; any other result leaves the
            // TrendPens reference unchanged.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                TrendPens = dlg.m_TrendPens;
            }
        }


        #region Tooltip management
        /// <summary>
        /// Get tooltip information
        /// </summary>
        public override JALROTIX.CommonLibrary.Designtime.ToolTipInfo GetTooltipInfo()
        {
            // Keys are the Pen resource text plus the 1-based index, so each key is distinct and
            // Add never meets a duplicate.
            Dictionary<String, String> tmpPens = new Dictionary<string, string>();
            // The base info is fetched first; below, only its slot 1 entries and Sections are
            // overwritten.
            JALROTIX.CommonLibrary.Designtime.ToolTipInfo info = base.GetTooltipInfo();
            string penStrings = string.Empty;

            //Build dictionary of pen number/tag pairs
            for (int i = 0; i < TrendPens.Count; i++)
            {
                // Only an exactly empty tag is shown as Unassigned. A null tag does not equal
                // string.Empty and takes the else branch.
                if (TrendPens.Items[i].ReadTag == string.Empty)
                {
                    tmpPens.Add(PVcPanelDeviceLibStrRes.Pen + " " + (i + 1).ToString(), PVcPanelDeviceLibStrRes.Unassigned);
                }
                else
                {
                    tmpPens.Add(PVcPanelDeviceLibStrRes.Pen + " " + (i + 1).ToString(),
                        TrendPens.Items[i].ReadTag);
                }
            }

            // Joins the pairs as "Pen N: tag" lines. For two pens tagged T1 and empty, the text is
            // "Pen 1: T1", a newline, then "Pen 2: Unassigned", using the resource strings.
            for (int i = 0; i < tmpPens.Count; i++)
            {
                penStrings += string.Format("{0}{1}{2}",
                    tmpPens.ElementAt(i).Key,  /* This is the Pen number */
                    ": ",
                    tmpPens.ElementAt(i).Value);  /* This is the tag */

                // The last pair gets no separator. With zero pens both loops are skipped and the
                // text stays empty.
                if (i < tmpPens.Count - 1)
                {
                    penStrings += Environment.NewLine;
                }
            }

            // Fills slot 1 of the caption, text and image arrays and sets Sections to 2. The
            // arrays from base.GetTooltipInfo must already have room for index 1.
            info.Caption[1] = GetTooltipTitle();
            info.Text[1] = penStrings;
            info.Image[1] = GetTooltipImage();
            info.Sections = 2;

            return info;
        }

        public string GetTooltipTitle()
        {
            // Returns the Pens resource string used as the caption of the pens tooltip section.
            return PVcPanelDeviceLibStrRes.Pens;
        }

        public Image GetTooltipImage()
        {
            // Returns the pens image from the project resources for the same tooltip section.
            return JALROTIX.PanelDeviceLibrary.Properties.Resources.tooltip_pens; //Tooltip pens image
        }
        #endregion Tooltip Management
    }
}
