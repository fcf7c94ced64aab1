/*
 * Exposes the appearance settings of a bordered shape as designer-editable properties: background
 * and fill colours, fill pattern, border colour, width and style, shape, corner radius and a
 * visibility tag. Attributes on each property supply the grid category, the localized display
 * name, the editor and converter, and the name recorded by RuntimeProperty. Every setter takes the
 * same path: an optional colour or range check, then the base SetValue with the property name as a
 * string, then a plain Exception carrying the SetValueError resource text whenever SetValue
 * reports false. State lives in the private fields below and in whatever MetaObject holds for the
 * device passed to the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MOBorder : MetaObject
    {
        /// <summary>
        /// Backing store for BackColor. Like the other uint colours, it is written only after
        /// ValidateColor and SetValue, and it stays 0 until assigned.
        /// </summary>
        private uint m_BackColor;
        private EnumPatternStyle m_BackFillStyle;
        private uint m_BackFillColor;
        /// <summary>
        /// Starts false, and its setter adds no check beyond SetValue.
        /// </summary>
        private bool m_BorderIsBackground;
        private uint m_BorderColor;
        /// <summary>
        /// Starts at 0, although the setter only admits values within 1 and 100. The 0 stays in
        /// place until the first assignment.
        /// </summary>
        private ushort m_BorderWidth;
        private EnumBorderStyle m_BorderStyle;
        private EnumShape m_Shape;
        /// <summary>
        /// Signed, so that negative input reaches the setter's range check. It starts at 0, which
        /// is the setter's lower bound.
        /// </summary>
        private short m_CornerRadius;
        /// <summary>
        /// Initialized to empty so that the getter does not return null before the first
        /// assignment.
        /// </summary>
        private string m_VisibilityTag = string.Empty;
        #region Constructor
        /// <summary>
        /// Keeps no state of its own. The hosting control is handed to MetaObject, and every field
        /// starts at its initializer or default.
        /// </summary>
        public MOBorder(UserControl device) : base(device) 
        {        
        }
        #endregion
        #region Properties
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "ShapeVE.BackColor")]       
        public uint BackColor
        {
            get
            {
                return m_BackColor;
            }
            set
            {
                // Validation runs before SetValue. If it throws, m_BackColor keeps its previous
                // value.
                ValidateColor(value);
                // The property name goes in as a string literal, so renaming the property does not
                // change what SetValue receives.
                if (!SetValue(ref m_BackColor, value, "BackColor"))
                {
                    // A false result from SetValue becomes an untyped Exception with the localized
                    // SetValueError message, so callers cannot catch a narrower type.
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundFillStyle")]       
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "ShapeVE.PatternStyle")]
        public EnumPatternStyle BackFillStyle
        {
            get
            {
                return m_BackFillStyle;
            }
            set
            {
                if (!SetValue(ref m_BackFillStyle, value, "BackFillStyle"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundFillColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]        
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "ShapeVE.PatternColor")]      
        public uint BackFillColor
        {
            get
            {
                return m_BackFillColor;
            }
            set
            {
                ValidateColor(value);
                if (!SetValue(ref m_BackFillColor, value, "BackFillColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "UseBackgroundColorforBorder")]
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "ShapeVE.BorderIsBackground")]
        public bool BorderIsBackground
        {
            get
            {
                return m_BorderIsBackground;
            }
            set
            {
                if (!SetValue(ref m_BorderIsBackground, value, "BorderIsBackground"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]        
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "ShapeVE.BorderColor")]      
        public uint BorderColor
        {
            get
            {
                return m_BorderColor;
            }
            set
            {
                ValidateColor(value);
                if (!SetValue(ref m_BorderColor, value, "BorderColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }        
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderWidth")]        
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "ShapeVE.LineWeight")]        
        public ushort BorderWidth
        {
            get
            {
                return m_BorderWidth;
            }
            set
            {
                // Range check against 1 and 100. Because the field is a ushort, negatives are
                // already impossible, so 0 is the only low value a caller can try, and 150 exceeds
                // the upper bound.
                ValidateWholeNumber(1, 100, value);
                if (!SetValue(ref m_BorderWidth, value, "BorderWidth"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderStyle")]        
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "ShapeVE.BorderStyle")]
        public EnumBorderStyle BorderStyle
        {
            get
            {
                return m_BorderStyle;
            }
            set
            {
                if (!SetValue(ref m_BorderStyle, value, "BorderStyle"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Shape")]
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "ShapeVE.Shape")]
        public EnumShape Shape
        {
            get
            {
                return m_Shape;
            }
            set
            {
                if (!SetValue(ref m_Shape, value, "Shape"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "CornerRadius")]
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "CornerRadius")]        
        public short CornerRadius
        {
            get
            {
                return m_CornerRadius;
            }
            set
            {
                // Range check against 0 and 9999. Because the field is a short, a value such as -1
                // reaches this check, while anything above 32767 cannot be passed at all.
                ValidateWholeNumber(0, 9999, value);
                if (!SetValue(ref m_CornerRadius, value, "CornerRadius"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]        
        [Editor(typeof(TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "Visible..snk")]   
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
        #region Methods        
        /// <summary>
        /// Returns the localized MOBorder resource string rather than the CLR type name, so the
        /// displayed component name follows the resource file.
        /// </summary>
        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MOBorder;
        }
        #endregion
    }
}
