/*
 * Describes a multistate indicator panel device to the designer as localized, categorized
 * properties that map to runtime names, following the same setter pattern as the list indicator:
 * validate, call SetValue, and throw when it fails. It adds Shape and CornerRadius, lists States
 * and CurrentDisplayedState under Appearance, and has no list or fill-color settings. InitMyStates
 * only assigns a new States collection for the MultistateIndicator device type, keyed on Id,
 * without calling the base method. That must happen before Name or CurrentDisplayedState is used.
 * There is no GetProperties override, so every property appears as it is declared.
 */
using System;
using System.ComponentModel;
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
    /// <summary>
    /// 多状态指示器META对象, 继承自[基础META对象]
    /// </summary>
    public class MOMultistateIndicator : MetaObject
    {
        #region 属性设计
        #region 通用
        /// <summary>
        /// 名称
        /// </summary>
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Name"), CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Common")]// 名称
        [System.ComponentModel.MergableProperty(false)]
        [RuntimeProperty(Name = "Name")]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                // The name the base setter stores is copied into States.DeviceName, so States must
                // already exist when Name is assigned.
                base.Name = value;

                // 同步状态集合的设备名称
                this.States.DeviceName = base.Name;
            }
        }
        #endregion
        #region 外观
        /// <summary>
        /// 状态集合
        /// </summary>
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "States"), CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]// 动态特效
        public States States { get; set; }

        /// <summary>
        /// Starts true, so the border follows the background color until this is turned off.
        /// </summary>
        private bool m_BorderIsBackground = true;
        /// <summary>
        /// 是否使用背景色设置边框颜色
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"), DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "UseBackgroundColorforBorder")]// 是否使用背景色作为边框色
        [TypeConverter(typeof(BooleanStringConverter))]
        [RuntimeProperty(Name = "BorderIsBackground")]
        public bool BorderIsBackground
        {
            get
            {
                return this.m_BorderIsBackground;
            }
            set
            {
                // 设置值是否成功
                if (!this.SetValue(ref m_BorderIsBackground, value, "BorderIsBackground"))
                {
                    // A false result from SetValue becomes a plain Exception with the localized
                    // SetValueError text; the other setters here repeat the pattern.
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Border color stored as a uint, starting at 0 and checked by ValidateColor before
        /// SetValue.
        /// </summary>
        private uint m_BorderColor;
        /// <summary>
        /// 边框颜色
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"), DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderColor")]// 边框颜色
        [Editor(typeof(ColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.ColorConverter))]
        [RuntimeProperty(Name = "BorderColor")]
        public uint BorderColor
        {
            get
            {
                return this.m_BorderColor;
            }
            set
            {
                // 颜色有效性判断
                this.ValidateColor(value);

                // 设置值是否成功
                if (!this.SetValue(ref m_BorderColor, value, "BorderColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Starts at 4, inside the 1 to 100 range checked in the setter.
        /// </summary>
        private ushort m_BorderWidth = 4;
        /// <summary>
        /// 边框宽度
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"), DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderWidth")]// 边框厚度
        [RuntimeProperty(Name = "BorderWidth")]
        public ushort BorderWidth
        {
            get
            {
                return this.m_BorderWidth;
            }
            set
            {
                // 数值范围判断
                this.ValidateWholeNumber(1, 100, value);

                // 设置值是否成功
                if (!this.SetValue(ref m_BorderWidth, value, "BorderWidth"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// No initialiser is given, so the border style starts at the enum's default (zero) value,
        /// unlike the list indicator, which starts at EnumBorderStyle.BORDER_LINE.
        /// </summary>
        private EnumBorderStyle m_BorderStyle;
        /// <summary>
        /// 边框样式
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"), DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderStyle")]// 边框样式
        [RuntimeProperty(Name = "BorderStyle")]
        public EnumBorderStyle BorderStyle
        {
            get
            {
                return this.m_BorderStyle;
            }
            set
            {
                // 设置值是否成功
                if (!this.SetValue(ref m_BorderStyle, value, "BorderStyle"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// No initializer is given, so the shape starts at the enum's zero value until it is set.
        /// </summary>
        private EnumShape m_Shape;
        /// <summary>
        /// 圆角矩形:  形状除外
        /// 形状
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"), DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Shape")]// 形状
        [RuntimeProperty(Name = "Shape")]
        public EnumShape Shape
        {
            get
            {
                return this.m_Shape;
            }
            set
            {
                // 设置值是否成功
                if (!this.SetValue(ref m_Shape, value, "Shape"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Starts at 12, inside the 0 to 9999 range the setter checks; for example 0 is accepted
        /// and 10000 falls outside.
        /// </summary>
        private short m_CornerRadius = 12;
        /// <summary>
        /// Ellipse and Round Rectangle: oval, circle，圆角矩形（弧型）
        /// 角度
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"), DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "CornerRadius")]// 角度
        [RuntimeProperty(Name = "CornerRadius")]
        public short CornerRadius
        {
            get
            {
                return this.m_CornerRadius;
            }
            set
            {
                // 数值范围判断
                this.ValidateWholeNumber(0, 9999, value);

                // 设置值是否成功
                if (!this.SetValue(ref m_CornerRadius, value, "CornerRadius"))
                {
                    // The range check ran before SetValue, so a radius outside 0 to 9999 is
                    // checked before the field is handed to SetValue.
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }


        #endregion
        #region 连接
        /// <summary>
        /// Name of the tag that selects the displayed state, starting as an empty string.
        /// </summary>
        private string m_ReadTag = string.Empty;
        /// <summary>
        /// 状态显示变量
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Connections"), DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ReadTag")]// 状态显示变量
        [Editor(typeof(TagListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [RuntimeProperty(Name="ReadTag..snk")]
        public string ReadTag
        {
            get
            {
                return m_ReadTag;
            }
            set
            {
                // 设置值是否成功
                if (!this.SetValue(ref m_ReadTag, value, "ReadTag"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        #endregion
        #region 运行
        /// <summary>
        /// 当前状态索引, e.g., 关闭 = 0, 打开 = 1
        /// </summary>
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "CurrentDisplayedState"), CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]// 当前显示的状态
        [TypeConverter(typeof(CurrentDisplayedStateConverter))]
        [System.ComponentModel.MergableProperty(false)]
        [RuntimeProperty(Name = "StateDisplay.CurStateIndex")]
        public uint CurrentDisplayedState
        {
            get
            {
                // The index is read from States rather than a field of its own, so States must be
                // assigned first.
                return this.States.CurrentItemIndex;
            }
            set
            {
                // 设置值是否成功
                uint swpCurrentState = this.States.CurrentItemIndex;
                // A local copy of the index is passed by reference because SetValue needs a
                // variable; States receives the new index only after SetValue succeeds.
                if (!this.SetValue(ref swpCurrentState, value, "CurrentDisplayedState"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }

                // 记录状态索引
                this.States.CurrentItemIndex = value;
            }
        }

        /// <summary>
        /// Name of the tag that controls visibility, starting as an empty string.
        /// </summary>
        private string m_VisibilityTag = string.Empty;
        /// <summary>
        /// 可见性变量
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation"), DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]// 显示变量
        [Editor(typeof(TagListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [RuntimeProperty(Name="Visible..snk")]
        public string VisibilityTag
        {
            get
            {
                return m_VisibilityTag;
            }
            set
            {
                // 设置值是否成功
                if (!this.SetValue(ref m_VisibilityTag, value, "VisibilityTag"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        #endregion
        #endregion

        #region 方法
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="device">设备</param>
        public MOMultistateIndicator(UserControl device) : base(device)
        {
        }

        /// <summary>
        /// 获得组件名称
        /// </summary>
        /// <returns>组件名称</returns>
        public override string GetComponentName()
        {
            // Returns the localized display name for the multistate indicator component.
            return PVcPanelDeviceLibStrRes.MOMultistateIndicator;
        }

        /// <summary>
        /// 初始化设备的状态集合
        /// </summary>
        public override void InitMyStates()
        {
            // 设置状态集合信息
            this.States = new States(DeviceManager.EnumPanelDeviceType.MultistateIndicator, this.Id, true, m_DevDataSvc, m_Device, m_GlobalDataSvc);
        }
       
        #region 编辑器
        public override void ShowEditor()
        {
            // MultistateIndicator Editor: StateEditorDialog
            using (StatesEditorDialog dlg = new StatesEditorDialog(States))
            {
                // The dialog edits the current States, and the using block disposes the dialog
                // whichever way it closes.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // States is replaced only when the user confirms with OK; any other result
                    // keeps the existing collection.
                    States = dlg.m_DeviceStates;
                }
            }
        }
        #endregion
        #endregion
    }
}
