/*
 * Push-button meta object whose design-time properties each pair a grid label, a category and a
 * display order with the runtime property name they map to. Most setters follow the same path:
 * they validate the value if it has a range or is a color, pass it to SetValue with the backing
 * field and the property name, and throw with SetValueError if SetValue returns false.
 * PropertyOrder groups the grid rows: the 100s hold the states, the 200s appearance and the 300s
 * navigation. Name and CurrentDisplayedState go through States, so States must be set before
 * either is used.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using PVcCommonDTEnvCompMod = JALROTIX.CommonLibrary.Designtime.ComponentModel;
using PVcPanelDevLibDTEnv = JALROTIX.PanelDeviceLibrary.Designtime;
using PVcPanelDevLibTypeConv = JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using PVcPVcCommonDTEnv = JALROTIX.PVcCommonLibrary.Designtime;
using PVcPVcCommonEnums = JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using PVcPVcCommonTypeConv = JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// Pushbutton class
    /// </summary>
    public class PushButton : MetaObject
    {
    #region "Private Attributes"
        /// <summary>
        /// Backing fields for the runtime-editable properties; every setter in this class writes
        /// them through SetValue, which receives them by ref.
        /// </summary>
        private bool m_BorderIsBackground;
        private uint m_BorderColor;
        private ushort m_BorderWidth;
        private PVcPVcCommonEnums.EnumBorderStyle m_BorderStyle;
        private PVcPVcCommonEnums.EnumShape m_Shape;
        private short m_CornerRadius;
        /// <summary>
        /// A null or empty value means no function key; the KeyAssignment getter shows that case as
        /// the None resource string.
        /// </summary>
        private string m_KeyAssignment;
        private bool m_AcceptFocus;
        private bool m_TouchEnable;
        private bool m_TouchIndicationEnabled;
        private uint m_TouchHighlightColor;
        /// <summary>
        /// Its setter limits it to the range 1 through 8.
        /// </summary>
        private uint m_TouchHighlightWidth;

    #endregion

    #region "Public Properties"

        /// <summary>
        /// A plain auto-property with no SetValue call. ShowEditor replaces it wholesale, and Name
        /// and CurrentDisplayedState dereference it, so it must not be null when they run.
        /// </summary>
        [PVcPanelDevLibTypeConv.PropertyOrder(100)]
        [PVcCommonDTEnvCompMod.DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "States")]
        [PVcCommonDTEnvCompMod.CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        public States States { get; set; }

    #endregion

    #region "Constructor(s)"
        public PushButton(UserControl device)
            : base(device)
        {
        }

    #endregion

    #region "Public Runtime-Editable Properties"

        [PVcCommonDTEnvCompMod.DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "Name")]
        [PVcCommonDTEnvCompMod.CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Common")]
        [MergableProperty(false)]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "Name")]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                // base.Name is set first and then read back, so States.DeviceName receives
                // whatever the base getter returns. A null States throws here, after the base name
                // has already changed.
                base.Name = value;
                States.DeviceName = base.Name;
            }
        }

    #region "Appearance"
        [PVcCommonDTEnvCompMod.CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [PVcCommonDTEnvCompMod.DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "CurrentDisplayedState")]
        [TypeConverter(typeof(PVcPanelDevLibTypeConv.CurrentDisplayedStateConverter))]
        [MergableProperty(false)]
        [PVcPanelDevLibTypeConv.PropertyOrder(101)]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "StateDisplay.CurStateIndex")]
        public uint CurrentDisplayedState
        {
            get
            {
                return States.CurrentItemIndex;
            }
            set
            {
                // SetValue needs a ref target and States.CurrentItemIndex is a property, so a
                // local copy is passed in. The new index is written to States only after SetValue
                // succeeds.
                uint currentValue = States.CurrentItemIndex;
                if (!SetValue(ref currentValue, value, "CurrentDisplayedState"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
                else
                {
                    States.CurrentItemIndex = value;
                }
            }
        }

        [TypeConverter(typeof(PVcPVcCommonTypeConv.BooleanStringConverter))]
        [PVcCommonDTEnvCompMod.CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [PVcCommonDTEnvCompMod.DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "UseBackgroundColorforBorder")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "BorderIsBackground")]
        [PVcPanelDevLibTypeConv.PropertyOrder(200)]
        public bool BorderIsBackground
        {
            get
            {
                return m_BorderIsBackground;
            }
            set
            {
                // A false result from SetValue is turned into an exception, so a rejected value
                // reaches the caller, such as the property grid, as an error and is not silently
                // dropped.
                if (!SetValue(ref m_BorderIsBackground, value, "BorderIsBackground"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [PVcCommonDTEnvCompMod.CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [PVcCommonDTEnvCompMod.DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "BorderColor")]
        [Editor(typeof(PVcPVcCommonDTEnv.ColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(PVcPVcCommonTypeConv.ColorConverter))]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "BorderColor")]
        [PVcPanelDevLibTypeConv.PropertyOrder(201)]
        public uint BorderColor
        {
            get
            {
                return m_BorderColor;
            }
            set
            {
                // ValidateColor is called before SetValue, so the check happens ahead of any
                // change to m_BorderColor.
                ValidateColor(value);

                if (!SetValue(ref m_BorderColor, value, "BorderColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [PVcCommonDTEnvCompMod.CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [PVcCommonDTEnvCompMod.DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "BorderWidth")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "BorderWidth")]
        [PVcPanelDevLibTypeConv.PropertyOrder(202)]
        public ushort BorderWidth
        {
            get
            {
                return m_BorderWidth;
            }
            set
            {
                // The allowed range is 1 to 100, so a width of 0 is outside it; the check runs
                // before SetValue touches m_BorderWidth.
                ValidateWholeNumber(1, 100, value);

                if (!SetValue(ref m_BorderWidth, value, "BorderWidth"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [PVcCommonDTEnvCompMod.CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [PVcCommonDTEnvCompMod.DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "BorderStyle")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "BorderStyle")]
        [PVcPanelDevLibTypeConv.PropertyOrder(203)]
        public PVcPVcCommonEnums.EnumBorderStyle BorderStyle
        {
            get
            {
                return m_BorderStyle;
            }
            set
            {
                // Enum values go straight to SetValue with no range check of their own.
                if (!SetValue(ref m_BorderStyle, value, "BorderStyle"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [PVcCommonDTEnvCompMod.CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [PVcCommonDTEnvCompMod.DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "Shape")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "Shape")]
        [PVcPanelDevLibTypeConv.PropertyOrder(204)]
        public PVcPVcCommonEnums.EnumShape Shape
        {
            get
            {
                return m_Shape;
            }
            set
            {
                // Like BorderStyle, the shape is stored without a separate validation step.
                if (!SetValue(ref m_Shape, value, "Shape"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [PVcCommonDTEnvCompMod.CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [PVcCommonDTEnvCompMod.DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "CornerRadius")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "CornerRadius")]        
        [PVcPanelDevLibTypeConv.PropertyOrder(205)]
        public short CornerRadius
        {
            get
            {
                return m_CornerRadius;
            }
            set
            {
                // The allowed radius is 0 to 9999, so any negative short falls outside it; the
                // check runs before the store.
                this.ValidateWholeNumber(0, 9999, value);

                if (!this.SetValue(ref m_CornerRadius, value, "CornerRadius"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
    #endregion

    #region "Navigation"

        [PVcCommonDTEnvCompMod.CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
        [PVcCommonDTEnvCompMod.DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "FunctionKey")]
        [TypeConverter(typeof(PVcPanelDevLibTypeConv.KeyAssignmentConverter))]
        [MergableProperty(false)]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "KeyAssignment")]
        [PVcPanelDevLibTypeConv.PropertyOrder(301)]
        public string KeyAssignment
        {
            get
            {
                // Null and empty both read back as the None resource string, so an unassigned key
                // appears as None and not as a blank.
                if (string.IsNullOrEmpty(m_KeyAssignment))
                {
                    return PVcPanelDeviceLibStrRes.None;
                }
                else
                {
                    return m_KeyAssignment;
                }
            }
            set
            {
                string newValue = value;
                // Reverses the getter's mapping. Choosing None stores an empty string, which the
                // getter then turns back into None. Any other string is stored as given and read
                // back unchanged.
                if (newValue == PVcPanelDeviceLibStrRes.None)
                {
                    newValue = string.Empty;
                }
                if (!SetValue(ref m_KeyAssignment, newValue, "KeyAssignment"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
                // Runs only after a successful store. When SetValue returns false, the throw exits
                // before this refresh is reached.
                m_DevDataSvc.RefreshFunctionKeyList();
            }
        }

        [TypeConverter(typeof(PVcPVcCommonTypeConv.BooleanStringConverter))]
        [PVcCommonDTEnvCompMod.CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
        [PVcCommonDTEnvCompMod.DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "AcceptFocus")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "AcceptFocus")]
        [PVcPanelDevLibTypeConv.PropertyOrder(302)]
        public bool AcceptFocus
        {
            get
            {
                return m_AcceptFocus;
            }
            set
            {
                if (!SetValue(ref m_AcceptFocus, value, "AcceptFocus"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [TypeConverter(typeof(PVcPVcCommonTypeConv.BooleanStringConverter))]
        [PVcCommonDTEnvCompMod.CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
        [PVcCommonDTEnvCompMod.DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "EnableTouch")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "TouchEnable")]
        [PVcPanelDevLibTypeConv.PropertyOrder(303)]
        public bool TouchEnable
        {
            get
            {
                return m_TouchEnable;
            }
            set
            {
                // Stored independently of TouchIndicationEnabled; neither setter reads or changes
                // the other.
                if (!SetValue(ref m_TouchEnable, value, "TouchEnable"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [TypeConverter(typeof(PVcPVcCommonTypeConv.BooleanStringConverter))]
        [PVcCommonDTEnvCompMod.CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
        [PVcCommonDTEnvCompMod.DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "EnableTouchIndication")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "TouchIndicationEnabled")]
        [PVcPanelDevLibTypeConv.PropertyOrder(304)]
        public bool TouchIndicationEnabled
        {
            get
            {
                return m_TouchIndicationEnabled;
            }
            set
            {
                if (!SetValue(ref m_TouchIndicationEnabled, value, "TouchIndicationEnabled"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [PVcCommonDTEnvCompMod.CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
        [PVcCommonDTEnvCompMod.DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "TouchIndicationColor")]
        [Editor(typeof(PVcPVcCommonDTEnv.ColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(PVcPVcCommonTypeConv.ColorConverter))]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "TouchHighlightColor")]
        [PVcPanelDevLibTypeConv.PropertyOrder(305)]
        public uint TouchHighlightColor
        {
            get
            {
                return m_TouchHighlightColor;
            }
            set
            {
                // The same color check used for BorderColor, applied before the store.
                ValidateColor(value);

                if (!SetValue(ref m_TouchHighlightColor, value, "TouchHighlightColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [PVcCommonDTEnvCompMod.CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
        [PVcCommonDTEnvCompMod.DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "TouchIndicationWidth")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "TouchHighlightWidth")]
        [PVcPanelDevLibTypeConv.PropertyOrder(306)]
        public uint TouchHighlightWidth
        {
            get
            {
                return m_TouchHighlightWidth;
            }
            set
            {
                // The casts make both bounds uint, matching the value. The allowed width is 1 to
                // 8, so a width of 9 is out of range.
                this.ValidateWholeNumber((uint)1, (uint)8, value);

                if (!this.SetValue(ref m_TouchHighlightWidth, value, "TouchHighlightWidth"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
    #endregion
    #endregion

    #region "Public Methods"
        public override void ShowEditor()
        {
            // The current States is handed to the dialog. On OK, the dialog's m_DeviceStates
            // replaces it; any other result keeps the current States.
            PVcPanelDevLibDTEnv.StatesEditorDialog stateEditor = new PVcPanelDevLibDTEnv.StatesEditorDialog(States);

            if (stateEditor.ShowDialog() == DialogResult.OK)
            {
                States = stateEditor.m_DeviceStates;
            }
        }
        #endregion
    }
}
