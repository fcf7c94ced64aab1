/*
 * Describes a list indicator panel device to the designer as a set of editable properties, each
 * tagged with a localized display name and category and with the name it maps to at runtime. Most
 * setters check the new value (color validity or a whole-number range) and then pass it to the
 * base SetValue, throwing when that reports failure. The States collection holds the device's
 * states and the current index; Name and CurrentDisplayedState read and write through it, so
 * InitMyStates must have assigned States before either is used. Both GetProperties overloads
 * filter the reflected properties so that ListCursorPosition is read-only unless ListCursorFixed
 * is true. ShowEditor lets the user edit States in a dialog and keeps the result only on OK.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;

using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.PanelDeviceLibrary.Designtime;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// 列表指示器META对象, 继承自[基础META对象]
    /// </summary>
    public class MOListIndicator : MetaObject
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
                // The base setter runs first and its stored name, not the raw value, is copied
                // into States, so the two stay equal; States must already be assigned, as
                // InitMyStates does, because the next line reads it.
                base.Name = value;

                // 同步状态集合的设备名称
                this.States.DeviceName = base.Name;
            }
        }
        #endregion

        #region 列表相关
        /// <summary>
        /// 状态集合
        /// </summary>
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "States"), CategoryEx(typeof(PVcPanelDeviceLibStrRes), "List")]// 状态
        public States States { get; set; }
        #endregion

        #region 外观
        /// <summary>
        /// Defaults to filling with the background color; the field starts at this value without
        /// going through SetValue.
        /// </summary>
        private EnumPatternStyle m_BackFillStyle = EnumPatternStyle.BACKCOLOR;
        /// <summary>
        /// 填充样式
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"), DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundFillStyle")]// 样式
        [RuntimeProperty(Name="ShapeVE.PatternStyle")]
        public EnumPatternStyle BackFillStyle
        {
            get
            {
                return this.m_BackFillStyle;
            }
            set
            {
                // 设置值是否成功
                if (!this.SetValue(ref m_BackFillStyle, value, "BackFillStyle"))
                {
                    // A false result from SetValue becomes a plain Exception carrying the
                    // localized SetValueError text; most setters in this class repeat this pattern
                    // with their own field and property name.
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Colors are held as uint values and start at 0; ValidateColor runs before SetValue, so
        /// the check sees the new value while this field still holds the old one.
        /// </summary>
        private uint m_BackFillColor;
        /// <summary>
        /// 背景填充颜色
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"), DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundFillColor")]// 背景填充颜色
        [Editor(typeof(ColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.ColorConverter))]
        [RuntimeProperty(Name="ShapeVE.PatternColor")]
        public uint BackFillColor
        {
            get
            {
                return this.m_BackFillColor;
            }
            set
            {
                // 颜色有效性判断
                this.ValidateColor(value);

                // 设置值是否成功
                if (!this.SetValue(ref m_BackFillColor, value, "BackFillColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Starts true, so a new indicator takes its border color from the background; BorderColor
        /// keeps its own value either way and is exposed at runtime under its own name.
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
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Backing store for the explicit border color; it is validated like the other colors and
        /// starts at 0.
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
        /// Starts at 4, inside the 1 to 100 range the setter enforces; for example 4 or 100 is
        /// accepted, while 0 or 101 falls outside the range passed to ValidateWholeNumber.
        /// </summary>
        private ushort m_BorderWidth = 4;
        /// <summary>
        /// 边框宽度
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"), DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderWidth")]// 边框厚度
        [RuntimeProperty(Name="BorderWidth")]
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
        /// Defaults to a plain line border.
        /// </summary>
        private EnumBorderStyle m_BorderStyle = EnumBorderStyle.BORDER_LINE;
        /// <summary>
        /// 边框样式
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"), DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderStyle")]// 边框样式
        [RuntimeProperty(Name="BorderStyle")]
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
        /// 列表选择前景颜色
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"), DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ListSelectionForegroundColor")] // 列表选择前景颜色
        [Editor(typeof(ColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.ColorConverter))]
        [RuntimeProperty(Name = "ListSelectionForeColor")]
        public uint ListSelectionForeColor
        {
            // Reads a backing field declared after this property; C# allows fields to be declared
            // anywhere in the class.
            get
            {
                return this.m_ListSelectionForeColor;
            }
            set
            {
                // 颜色有效性判断
                this.ValidateColor(value);

                // 设置值是否成功
                if (!this.SetValue(ref m_ListSelectionForeColor, value, "ListSelectionForeColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Backing field for ListSelectionForeColor above; it starts at 0 and is changed only
        /// through the validated setter.
        /// </summary>
        private uint m_ListSelectionForeColor;
        /// <summary>
        /// 列表选择背景颜色
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"), DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ListSelectionBackgroundColor")] // 列表选择背景颜色
        [Editor(typeof(ColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.ColorConverter))]
        [RuntimeProperty(Name = "ListSelectionBackColor")]
        public uint ListSelectionBackColor
        {
            get
            {
                return this.m_ListSelectionBackColor;
            }
            set
            {
                // 颜色有效性判断
                this.ValidateColor(value);

                // 设置值是否成功
                if (!this.SetValue(ref m_ListSelectionBackColor, value, "ListSelectionBackColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Backing field for ListSelectionBackColor above, starting at 0.
        /// </summary>
        private uint m_ListSelectionBackColor;
        /// <summary>
        /// 背景色
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"), DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundColor")] // 背景色
        [Editor(typeof(ColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.ColorConverter))]
        [RuntimeProperty(Name = "BackColor")]
        public uint BackColor
        {
            get
            {
                return this.m_BackColor;
            }
            set
            {
                // 颜色有效性判断
                this.ValidateColor(value);

                // 设置值是否成功
                if (!this.SetValue(ref m_BackColor, value, "BackColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Backing field for BackColor above, starting at 0; it is a separate value from
        /// BackFillColor.
        /// </summary>
        private uint m_BackColor;
        #endregion

        #region 连接
        /// <summary>
        /// Holds the name of the tag that drives the displayed state; it starts as an empty string,
        /// and the tag list editor supplies the choices in the designer.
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
        /// 当前列表显示的状态索引, e.g., 关闭 = 0, 打开 = 1
        /// </summary>
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "CurrentDisplayedState"), CategoryEx(typeof(PVcPanelDeviceLibStrRes), "List")]// 当前显示的状态
        [TypeConverter(typeof(CurrentDisplayedStateConverter))]
        [System.ComponentModel.MergableProperty(false)]
        [RuntimeProperty(Name="StateDisplay.CurStateIndex")]
        public uint CurrentDisplayedState
        {
            // There is no field of its own: the index lives in States, so reading this requires
            // States to be assigned.
            get
            {
                return this.States.CurrentItemIndex;
            }
            set
            {
                // 设置值是否成功
                uint swpCurrentState = this.States.CurrentItemIndex;
                // SetValue needs a variable to take by reference, so the current index is copied
                // into a local; after SetValue succeeds the index is written into States
                // explicitly, because the local copy does not reach States.
                if (!this.SetValue(ref swpCurrentState, value, "CurrentDisplayedState"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }

                // 记录状态索引
                this.States.CurrentItemIndex = value;
            }
        }

        /// <summary>
        /// Holds the name of the tag that controls visibility; it starts as an empty string.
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
        #region 列表
        /// <summary>
        /// 最大显示项数, default 3
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "List"), DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "NumberOfVisibleRows")]// 最大显示项数
        [RuntimeProperty(Name = "NumVisibleRows")]
        public uint NumVisibleRows
        {
            get
            {
                return this.m_NumVisibleRows;
            }
            set
            {
                // 数值范围判断
                this.ValidateWholeNumber(1u, 255u, value);

                // 设置值是否成功
                if (!this.SetValue(ref m_NumVisibleRows, value, "NumVisibleRows"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Backing field for NumVisibleRows, starting at 3.
        /// </summary>
        private uint m_NumVisibleRows = 3;
        /// <summary>
        /// 固定光标位置
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "List"), DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FixedCursor")]// 固定光标位置
        [TypeConverter(typeof(BooleanStringConverter))]
        [RuntimeProperty(Name = "ListCursorFixed")]
        public bool ListCursorFixed
        {
            get
            {
                return this.m_ListCursorFixed;
            }
            set
            {
                // 设置值是否成功
                if (!this.SetValue(ref m_ListCursorFixed, value, "ListCursorFixed"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }

                // 如果当前工程处于运行时，则更新属性窗口
                if (this.UpdateRuntime)
                {
                    this.m_DevDataSvc.RefreshSelectedPanelDevicesProperties();
                }
            }
        }

        /// <summary>
        /// Starts false, so ListCursorPosition starts out read-only in the property grid.
        /// </summary>
        private bool m_ListCursorFixed;
        /// <summary>
        /// 光标位置
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "List"), DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FixedCursorPosition")]// 固定光标位置
        [RuntimeProperty(Name = "ListCursorPosition")]
        public int ListCursorPosition
        {
            get
            {                
                return this.m_ListCursorPosition;
            }
            set
            {
                // 设置值是否成功
                if (!this.SetValue(ref m_ListCursorPosition, value, "ListCursorPosition"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Backing field for ListCursorPosition, starting at 0; it keeps its value while it is
        /// shown read-only.
        /// </summary>
        private int m_ListCursorPosition;
        #endregion
        #endregion

        #region 方法
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="device">设备</param>
        public MOListIndicator(UserControl device) : base(device)
        {
        }

        /// <summary>
        /// 获得组件名称
        /// </summary>
        /// <returns>组件名称</returns>
        public override string GetComponentName()
        {
            // Returns the localized display name for this component type from the string
            // resources.
            return PVcPanelDeviceLibStrRes.MOListIndicator;
        }

        /// <summary>
        /// 获得非正常显示的属性
        /// </summary>
        /// <param name="attributes">属性数组</param>
        /// <returns>属性集合</returns>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The true argument makes TypeDescriptor ignore any custom type descriptor on this
            // object, so the call reflects the declared properties instead of re-entering this
            // override; the result then goes through the same dependency filter as the
            // parameterless overload.
            return CheckPropertiesDependency(TypeDescriptor.GetProperties(this, attributes, true));
        }

        /// <summary>
        /// 获得非正常显示的属性
        /// </summary>
        /// <returns>属性集合</returns>
        public override PropertyDescriptorCollection GetProperties()
        {
            return CheckPropertiesDependency(TypeDescriptor.GetProperties(this, true));
        }

        /// <summary>
        /// 初始化设备的状态集合
        /// </summary>
        public override void InitMyStates()
        {
            // The base initialization runs first, then States is replaced by a new collection for
            // the ListIndicator device type, built from the device id and services held by the
            // base class. Any earlier States, including its current index, is discarded.
            base.InitMyStates();

            // 设置状态集合信息
            this.States = new States(DeviceManager.EnumPanelDeviceType.ListIndicator, m_DeviceId, true, m_DevDataSvc, m_Device, m_GlobalDataSvc);
        }

        /// <summary>
        /// Copies every descriptor in its original order and changes only ListCursorPosition. For
        /// example, with ListCursorFixed false that one entry is wrapped in
        /// ReadOnlyPropertyDescriptor, and every other entry passes through unchanged.
        /// </summary>
        private PropertyDescriptorCollection CheckPropertiesDependency(PropertyDescriptorCollection properties)
        {

            List<PropertyDescriptor> retProps = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor prop in properties)
            {
                if (prop.Name == "ListCursorPosition")
                {
                    // This reads the backing field directly, so the result reflects the value last
                    // stored through SetValue.
                    if (this.m_ListCursorFixed)
                    {
                        retProps.Add(prop);
                    }
                    else
                    {
                        retProps.Add(new ReadOnlyPropertyDescriptor(prop));
                    }
                }
                else
                {
                    retProps.Add(prop);
                }
            }
            // The collection is built as read-only, so callers cannot add or remove descriptors
            // from it.
            return new PropertyDescriptorCollection(retProps.ToArray(), true);
        }
        #region 编辑器
        /// <summary>
        /// The dialog starts from the current States; the using block disposes the dialog whichever
        /// way it closes.
        /// </summary>
        public override void ShowEditor()
        {
            // ListIndicator Editor: StateEditorDialog
            using (StatesEditorDialog dlg = new StatesEditorDialog(States))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Only on OK is States replaced with the dialog's collection; on cancel or any
                    // other result the existing States stays in place.
                    States = dlg.m_DeviceStates;
                }
            }
        }
        #endregion
        #endregion
    }
}
