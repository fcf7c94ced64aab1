using System;
using System.Collections.Generic;
using System.Text;
using RADrvWizardControls;
using ZenmeTro;

namespace Kinetix3_Configuration_Wizard
{
    /// <summary>How a parameter's row is edited in the list view (the list items' control types;
    /// a label is a read-only parameter, ParamAccessType.ReadOnly).</summary>
    public static class K3ParameterControlType
    {
        public const int LABEL_CNTRL = 0;
        public const int TXT_CNTRL = 1;
        public const int COMBO_CNTRL = 2;
    }

    /// <summary>A choice of an enumeration parameter: its text and its value.</summary>
    public class K3EnumItem
    {
        public K3EnumItem(string text, int value)
        {
            EnumItemText = text;
            EnumItemValue = value;
        }

        public string EnumItemText { get; private set; }
        public int EnumItemValue { get; private set; }
    }

    /// <summary>
    /// One drive parameter shown as a row of a K3ListView: its register address (a parameter
    /// number), how many 16-bit registers it takes, its limits and units. The value is read from
    /// the drive into the row (UpdateParameterUI) and an edited row is checked and written back
    /// (WriteParamValue). The classes below hold the number, enumeration and string kinds; the
    /// list view's groups, ratios, flags and statuses are built on it.
    /// </summary>
    public class K3Parameter
    {
        protected DeviceAccess m_deviceAccessObj;
        protected int m_paramAdr = -1;
        protected int m_addressCount = 1;
        protected ParamAccessType m_accessType = ParamAccessType.ReadOnly;
        protected ParamUnitType m_unitType = ParamUnitType.NoUnit;
        protected K3ListViewItem m_ListViewItem;
        protected bool m_isHidden;
        protected int m_maximumValue = int.MaxValue;
        protected int m_minimumValue = int.MinValue;
        protected string m_maxValueStr = "";
        protected string m_minValueStr = "";

        /// <summary>Raised after the parameter was written or read (the pages follow a choice).</summary>
        public event OperationHandler OperationEvent;

        public K3Parameter()
        {
        }

        /// <summary>A parameter with no register of its own, for reading and writing strings over
        /// registers (ProcessReadStrParam).</summary>
        public K3Parameter(DeviceAccess da)
        {
            m_deviceAccessObj = da;
        }

        public K3Parameter(DeviceAccess da, int paramAdr, int addressCount, ParamAccessType accessType, ref K3ListViewItem listItem, ParamUnitType unitType)
        {
            m_deviceAccessObj = da;
            m_paramAdr = paramAdr;
            m_addressCount = addressCount;
            m_accessType = accessType;
            m_unitType = unitType;
            m_ListViewItem = listItem;
            if (listItem != null) listItem.K3Param = this;
        }

        public K3ListViewItem ListItem
        {
            get { return m_ListViewItem; }
        }

        public bool IsHidden
        {
            get { return m_isHidden; }
            set { m_isHidden = value; }
        }

        public int ParamAddress
        {
            get { return m_paramAdr; }
        }

        public int AddressCount
        {
            get { return m_addressCount; }
        }

        /// <summary>Read-only parameters are shown as labels, the others are edited.</summary>
        public ParamAccessType AccessCtrlType
        {
            get { return m_accessType; }
            set { m_accessType = value; }
        }

        /// <summary>The wizard whose unit scales the parameter shows.</summary>
        public K3ConfigurationWizard ParentWizard { get; set; }

        protected string m_Unit = "";

        /// <summary>Text shown after the value's units (for a scale: per user unit, per volt).</summary>
        public string Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

        public string MaxValueString
        {
            get { return m_maxValueStr; }
        }

        public string MinValueStr
        {
            get { return m_minValueStr; }
        }

        public virtual void AddListViewItem(ref K3ListView listView)
        {
            if (!m_isHidden) listView.Items.Add(m_ListViewItem);
        }

        public virtual void InsertListViewItem(int index, ref K3ListView listView)
        {
            listView.Items.Insert(index, m_ListViewItem);
        }

        public virtual void RemoveListViewItem(ref K3ListView listView)
        {
            listView.Items.Remove(m_ListViewItem);
        }

        public virtual void SetParamAddress(int adr)
        {
            m_paramAdr = adr;
        }

        /// <summary>Sets the row's unit text where the parameter is of the given unit type.</summary>
        public virtual void UpdateParamUnit(ParamUnitType type, string units)
        {
            if (type == m_unitType && m_ListViewItem != null) m_ListViewItem.SetUnitString(units);
        }

        public virtual void UpdateParamUnitScale(K3ConfigurationWizard form)
        {
        }

        /// <summary>Reads the drive; isFirst shows the value even when it has not changed.</summary>
        public virtual bool UpdateParameterUI(bool isFirst)
        {
            return true;
        }

        public virtual ParamWriteResult WriteParamValue(string valueStr)
        {
            return ParamWriteResult.Failure;
        }

        /// <summary>Writes the choice at the given index of a list row; only choices have one.</summary>
        public virtual bool WriteParamValue(int index)
        {
            return false;
        }

        public virtual void SetMaxMinValue(int MaxValue, int MinValue)
        {
            m_maximumValue = MaxValue;
            m_minimumValue = MinValue;
            m_maxValueStr = MaxValue.ToString();
            m_minValueStr = MinValue.ToString();
        }

        /// <summary>-1 below the minimum, 1 above the maximum, else 0.</summary>
        protected int ValidateParamValue(int value)
        {
            if (value < m_minimumValue) return -1;
            if (value > m_maximumValue) return 1;
            return 0;
        }

        protected bool WriteSingleParaValue(int value, int address)
        {
            return m_deviceAccessObj.SetParameterValue(0, address, value) == 0;
        }

        protected void ProcessOpEvent(K3Parameter param)
        {
            if (OperationEvent != null) OperationEvent(param);
        }

        /// <summary>The two bytes of a 16-bit register: the high byte first (the first character
        /// of a string).</summary>
        protected void ConvertIntToByte(int value, out byte highByte, out byte lowByte)
        {
            highByte = (byte)((value >> 8) & 0xFF);
            lowByte = (byte)(value & 0xFF);
        }

        /// <summary>Reads an ASCII string held two characters per register (high byte first); the
        /// string ends at the first 0.</summary>
        public bool ProcessReadStrParam(int beginAdr, int addressCount, ref string valueStr)
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < addressCount; i++)
            {
                int value;
                if (m_deviceAccessObj.GetParameterValue(0, beginAdr + i, out value) != 0) return false;
                byte high, low;
                ConvertIntToByte(value, out high, out low);
                if (high == 0) break;
                text.Append((char)high);
                if (low == 0) break;
                text.Append((char)low);
            }
            valueStr = text.ToString();
            return true;
        }

        /// <summary>Writes an ASCII string two characters per register (high byte first); the
        /// registers past the string get 0. Stops at the first refused write.</summary>
        protected bool ProcessWriteStrParam(string valueStr, int beginAdr, int addressCount)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(valueStr);
            for (int i = 0; i < addressCount; i++)
            {
                int high = 2 * i < bytes.Length ? bytes[2 * i] : 0;
                int low = 2 * i + 1 < bytes.Length ? bytes[2 * i + 1] : 0;
                if (!WriteSingleParaValue((high << 8) + low, beginAdr + i)) return false;
            }
            return true;
        }

        /// <summary>Reads the parameter's registers as one signed value (two registers: low word
        /// at the address, high word after it).</summary>
        protected bool ReadRegisters(out int value)
        {
            value = 0;
            int low;
            if (m_deviceAccessObj.GetParameterValue(0, m_paramAdr, out low) != 0) return false;
            if (m_addressCount < 2)
            {
                value = (short)low;
                return true;
            }
            int high;
            if (m_deviceAccessObj.GetParameterValue(0, m_paramAdr + 1, out high) != 0) return false;
            value = (low & 0xFFFF) | (high << 16);
            return true;
        }

        protected bool WriteRegisters(int value)
        {
            if (m_addressCount < 2) return WriteSingleParaValue(value, m_paramAdr);
            return WriteSingleParaValue(value & 0xFFFF, m_paramAdr) && WriteSingleParaValue(value >> 16, m_paramAdr + 1);
        }
    }

    /// <summary>
    /// A number: the registers' value divided by a scale (so 1234 with scale 10 shows "123.4"),
    /// in the units of its unit type. For velocity, position and acceleration units the scale and
    /// unit text follow the wizard's display units (UpdateParamUnitScale).
    /// </summary>
    public class K3ParameterFloat : K3Parameter
    {
        protected int m_paramIntValue;
        protected double m_scale = 1;
        protected double m_unitScale = 1;
        protected string m_formatStr = "0";
        private string m_lastValueStr;

        public K3ParameterFloat(DeviceAccess da, int paramAdr, int addressCount, ParamAccessType accessType, ref K3ListViewItem listItem, int scale, ParamUnitType unitType)
            : base(da, paramAdr, addressCount, accessType, ref listItem, unitType)
        {
            SetScale(scale);
        }

        public K3ParameterFloat(DeviceAccess da, uint paramAdr, int addressCount, ParamAccessType accessType, ref K3ListViewItem listItem, int scale, ParamUnitType unitType)
            : this(da, (int)paramAdr, addressCount, accessType, ref listItem, scale, unitType)
        {
        }

        public K3ParameterFloat(DeviceAccess da, uint paramAdr, uint addressCount, ParamAccessType accessType, ref K3ListViewItem listItem, uint scale, ParamUnitType unitType)
            : this(da, (int)paramAdr, (int)addressCount, accessType, ref listItem, (int)scale, unitType)
        {
        }

        /// <summary>The value in the drive's registers.</summary>
        public int ParamIntValue
        {
            get { return m_paramIntValue; }
        }

        /// <summary>Sets the divisor of the shown value (1, 10, 100, ...).</summary>
        public void SetScale(double scale)
        {
            m_scale = scale <= 0 ? 1 : scale;
            m_formatStr = m_scale <= 1 ? "0" : "0." + new string('0', (int)Math.Round(Math.Log10(m_scale)));
            SetMaxMinValue(m_maximumValue, m_minimumValue);
        }

        /// <summary>Changes the unit type, its text and the divisor (a page that changes what the
        /// parameter holds).</summary>
        public void SetParamUnitType(ParamUnitType type, string units, uint scale)
        {
            SetParamUnitType(type, units, (int)scale);
        }

        /// <summary>The row that shows a value worked out from this one and RelatedValueParam (an
        /// indexing acceleration's time to reach the velocity).</summary>
        public K3ListViewItem RelatedItem { get; set; }

        /// <summary>The parameters whose related rows this one's value changes.</summary>
        public K3ParameterFloat RelatedValueParam { get; set; }
        public K3ParameterFloat Related1ValueParam { get; set; }

        public void SetParamUnitType(ParamUnitType type, string units, int scale)
        {
            m_unitType = type;
            if (m_ListViewItem != null) m_ListViewItem.SetUnitString(units);
            SetScale(scale);
        }

        public string ToEngineering(int value)
        {
            return (value * m_unitScale / m_scale).ToString(m_formatStr);
        }

        public override void SetMaxMinValue(int MaxValue, int MinValue)
        {
            m_maximumValue = MaxValue;
            m_minimumValue = MinValue;
            m_maxValueStr = MaxValue == int.MaxValue ? "" : ToEngineering(MaxValue);
            m_minValueStr = MinValue == int.MinValue ? "" : ToEngineering(MinValue);
        }

        public void SetMaxMinValue(uint MaxValue, uint MinValue)
        {
            SetMaxMinValue((int)MaxValue, (int)MinValue);
        }

        /// <summary>Velocity, position and acceleration values are shown in the wizard's display
        /// units: their unit text and factor come from the scale unit manager.</summary>
        public override void UpdateParamUnitScale(K3ConfigurationWizard form)
        {
            K3ScaleUnitManager units = form.ScaleUnitManager;
            if (units == null || m_ListViewItem == null) return;
            switch (m_unitType)
            {
                case ParamUnitType.VelocityUnit:
                case ParamUnitType.VelocityExtendUnit:
                    m_unitScale = units.VelScale;
                    m_ListViewItem.SetUnitString(units.VelUnit);
                    break;
                case ParamUnitType.PositionUnit:
                    m_unitScale = units.PosScale;
                    m_ListViewItem.SetUnitString(units.PosUnit);
                    break;
                case ParamUnitType.AccelerationUnit:
                    m_unitScale = units.AclScale;
                    m_ListViewItem.SetUnitString(units.AclUnit);
                    break;
                default:
                    return;
            }
            SetMaxMinValue(m_maximumValue, m_minimumValue);
        }

        public override bool UpdateParameterUI(bool isFirst)
        {
            int value;
            if (!ReadRegisters(out value)) return false;
            m_paramIntValue = value;
            string text = ToEngineering(value);
            if (isFirst || text != m_lastValueStr)
            {
                m_lastValueStr = text;
                if (m_ListViewItem != null) m_ListViewItem.SetValueString(text);
            }
            return true;
        }

        /// <summary>Parses the text in the shown units, checks the limits and writes it.</summary>
        public override ParamWriteResult WriteParamValue(string valueStr)
        {
            double shown;
            if (!double.TryParse(valueStr, out shown)) return ParamWriteResult.ErrorDecimalFormat;
            double raw = Math.Round(shown * m_scale / m_unitScale);
            if (raw > int.MaxValue) return ParamWriteResult.MoreThanMax;
            if (raw < int.MinValue) return ParamWriteResult.LessThanMin;
            int value = (int)raw;
            int check = ValidateParamValue(value);
            if (check < 0) return ParamWriteResult.LessThanMin;
            if (check > 0) return ParamWriteResult.MoreThanMax;
            if (!WriteRegisters(value)) return ParamWriteResult.Failure;
            m_paramIntValue = value;
            m_lastValueStr = ToEngineering(value);
            if (m_ListViewItem != null) m_ListViewItem.SetValueString(m_lastValueStr);
            ProcessOpEvent(this);
            return ParamWriteResult.Success;
        }
    }

    /// <summary>A number held in some hex digits of a register (subIndex: the first digit,
    /// digitCount: how many).</summary>
    public class K3ParameterFloatExtend : K3ParameterFloat
    {
        private readonly int m_beginDigit;
        private readonly int m_digitCount;

        public K3ParameterFloatExtend(DeviceAccess da, uint paramAdr, uint beginDigit, uint digitCount, ParamAccessType accessType, ref K3ListViewItem listItem, int scale, ParamUnitType unitType)
            : base(da, (int)paramAdr, 1, accessType, ref listItem, scale, unitType)
        {
            m_beginDigit = (int)beginDigit;
            m_digitCount = (int)digitCount;
        }

        public override bool UpdateParameterUI(bool isFirst)
        {
            int value;
            if (m_deviceAccessObj.GetParameterValue(0, m_paramAdr, out value) != 0) return false;
            m_paramIntValue = K3ParameterEnum.GetDigits(value, m_beginDigit, m_digitCount);
            if (m_ListViewItem != null) m_ListViewItem.SetValueString(ToEngineering(m_paramIntValue));
            return true;
        }

        public override ParamWriteResult WriteParamValue(string valueStr)
        {
            double shown;
            if (!double.TryParse(valueStr, out shown)) return ParamWriteResult.ErrorDecimalFormat;
            int digits = (int)Math.Round(shown * m_scale / m_unitScale);
            int check = ValidateParamValue(digits);
            if (check < 0) return ParamWriteResult.LessThanMin;
            if (check > 0) return ParamWriteResult.MoreThanMax;
            int value;
            if (m_deviceAccessObj.GetParameterValue(0, m_paramAdr, out value) != 0) return ParamWriteResult.Failure;
            if (!WriteSingleParaValue(K3ParameterEnum.SetDigits(value, digits, m_beginDigit, m_digitCount), m_paramAdr)) return ParamWriteResult.Failure;
            m_paramIntValue = digits;
            if (m_ListViewItem != null) m_ListViewItem.SetValueString(ToEngineering(digits));
            ProcessOpEvent(this);
            return ParamWriteResult.Success;
        }
    }

    /// <summary>
    /// A choice: a list of texts, each for a value of the parameter (or of some hex digits of it,
    /// beginDigit and digitCount; 0 digits is the whole register). The row is edited in a list
    /// of the texts.
    /// </summary>
    public class K3ParameterEnum : K3Parameter
    {
        protected readonly List<K3EnumItem> m_enumItems = new List<K3EnumItem>();
        protected int m_beginDigit;
        protected int m_digitCount;
        protected int m_selectIndex = -1;
        protected int m_paramIntValue;

        public K3ParameterEnum(DeviceAccess da, int paramAdr, int beginDigit, int digitCount, ParamAccessType accessType, ref K3ListViewItem listItem, ParamUnitType unitType)
            : base(da, paramAdr, 1, accessType, ref listItem, unitType)
        {
            m_beginDigit = beginDigit;
            m_digitCount = digitCount;
        }

        public K3ParameterEnum(DeviceAccess da, uint paramAdr, uint beginDigit, int digitCount, ParamAccessType accessType, ref K3ListViewItem listItem, ParamUnitType unitType)
            : this(da, (int)paramAdr, (int)beginDigit, digitCount, accessType, ref listItem, unitType)
        {
        }

        /// <summary>Index of the shown choice, -1 when the value has no text.</summary>
        public int SelectIndex
        {
            get { return m_selectIndex; }
            set
            {
                m_selectIndex = value;
                if (m_ListViewItem != null && value >= 0 && value < m_enumItems.Count) m_ListViewItem.SetValueString(m_enumItems[value].EnumItemText);
            }
        }

        /// <summary>The choices, in the order of the list.</summary>
        public List<K3EnumItem> EnumItemList
        {
            get { return m_enumItems; }
        }

        public int ParamIntValue
        {
            get { return m_paramIntValue; }
        }

        public void AddEnumItem(string text, int value)
        {
            m_enumItems.Add(new K3EnumItem(text, value));
        }

        public void AddEnumItem(string text, uint value)
        {
            AddEnumItem(text, (int)value);
        }

        public void GetComboBoxList(List<string> list)
        {
            foreach (K3EnumItem item in m_enumItems) list.Add(item.EnumItemText);
        }

        /// <summary>digitCount hex digits of value from beginDigit (the lowest is 0).</summary>
        public static int GetDigits(int value, int beginDigit, int digitCount)
        {
            if (digitCount == 0) return value;
            return (value >> (4 * beginDigit)) & ((1 << (4 * digitCount)) - 1);
        }

        /// <summary>value with the digits replaced by digits.</summary>
        public static int SetDigits(int value, int digits, int beginDigit, int digitCount)
        {
            if (digitCount == 0) return digits;
            int mask = ((1 << (4 * digitCount)) - 1) << (4 * beginDigit);
            return (value & ~mask) | ((digits << (4 * beginDigit)) & mask);
        }

        protected virtual bool ReadValue(out int value)
        {
            value = 0;
            int raw;
            if (m_deviceAccessObj.GetParameterValue(0, m_paramAdr, out raw) != 0) return false;
            value = GetDigits(raw, m_beginDigit, m_digitCount);
            return true;
        }

        protected virtual bool WriteValue(int value)
        {
            if (m_digitCount == 0) return WriteSingleParaValue(value, m_paramAdr);
            int raw;
            if (m_deviceAccessObj.GetParameterValue(0, m_paramAdr, out raw) != 0) return false;
            return WriteSingleParaValue(SetDigits(raw, value, m_beginDigit, m_digitCount), m_paramAdr);
        }

        protected void Show(int value)
        {
            m_paramIntValue = value;
            m_selectIndex = m_enumItems.FindIndex(item => item.EnumItemValue == value);
            if (m_ListViewItem != null) m_ListViewItem.SetValueString(m_selectIndex >= 0 ? m_enumItems[m_selectIndex].EnumItemText : value.ToString());
        }

        public override bool UpdateParameterUI(bool isFirst)
        {
            int value;
            if (!ReadValue(out value)) return false;
            if (isFirst || value != m_paramIntValue || m_selectIndex < 0)
            {
                Show(value);
                ProcessOpEvent(this);
            }
            return true;
        }

        /// <summary>Writes the choice at the given index of the list.</summary>
        public override bool WriteParamValue(int index)
        {
            if (index < 0 || index >= m_enumItems.Count) return false;
            if (!WriteValue(m_enumItems[index].EnumItemValue)) return false;
            Show(m_enumItems[index].EnumItemValue);
            ProcessOpEvent(this);
            return true;
        }

        /// <summary>Writes the choice at the given index without raising the operation event (the
        /// caller updates what depends on it).</summary>
        public bool WriteParaValueNoOp(int index)
        {
            if (index < 0 || index >= m_enumItems.Count) return false;
            if (!WriteValue(m_enumItems[index].EnumItemValue)) return false;
            Show(m_enumItems[index].EnumItemValue);
            return true;
        }

        /// <summary>Writes the choice with the given text.</summary>
        public override ParamWriteResult WriteParamValue(string valueStr)
        {
            int index = m_enumItems.FindIndex(item => item.EnumItemText == valueStr);
            if (index < 0) return ParamWriteResult.ErrorStringFormat;
            return WriteParamValue(index) ? ParamWriteResult.Success : ParamWriteResult.Failure;
        }
    }

    /// <summary>
    /// A choice held in one register of a block (the digital inputs and outputs: the register at
    /// paramAdr + index). With shared set, a function may stand on one input only: a choice may
    /// carry the value to which another input holding the same function is set back (the third
    /// argument of AddEnumItem).
    /// </summary>
    public class K3ParameterEnumExtend : K3ParameterEnum
    {
        private readonly bool m_shared;
        private readonly Dictionary<int, int> m_releaseValues = new Dictionary<int, int>();

        public K3ParameterEnumExtend(DeviceAccess da, int blockAdr, int index, ParamAccessType accessType, ref K3ListViewItem listItem, ParamUnitType unitType, bool shared)
            : base(da, blockAdr + index, 0, 0, accessType, ref listItem, unitType)
        {
            m_shared = shared;
        }

        public K3ParameterEnumExtend(DeviceAccess da, int blockAdr, int index, ParamAccessType accessType, ref K3ListViewItem listItem, ParamUnitType unitType)
            : this(da, blockAdr, index, accessType, ref listItem, unitType, false)
        {
        }

        public void AddEnumItem(string text, int value, int releaseValue)
        {
            AddEnumItem(text, value);
            m_releaseValues[value] = releaseValue;
        }

        public bool IsShared
        {
            get { return m_shared; }
        }

        /// <summary>Sets the channel back to its first choice (unassigned), when another channel
        /// took its function. The write raises no operation event, so the other channels are not
        /// compared again.</summary>
        public void ResetChannel()
        {
            WriteParaValueNoOp(0);
        }
    }

    /// <summary>A string choice (the motor model): the texts are written as ASCII over the
    /// parameter's registers.</summary>
    public class K3ParameterEnumString : K3ParameterEnum
    {
        private string m_lastValueStr = "";

        public K3ParameterEnumString(DeviceAccess da, int beginAdr, int addressCount, ParamAccessType accessType, ref K3ListViewItem listItem, ParamUnitType unitType)
            : base(da, beginAdr, 0, 0, accessType, ref listItem, unitType)
        {
            m_addressCount = addressCount;
        }

        public override bool UpdateParameterUI(bool isFirst)
        {
            string text = "";
            if (!ProcessReadStrParam(m_paramAdr, m_addressCount, ref text)) return false;
            if (isFirst || text != m_lastValueStr)
            {
                m_lastValueStr = text;
                m_selectIndex = m_enumItems.FindIndex(item => item.EnumItemText == text);
                if (m_ListViewItem != null) m_ListViewItem.SetValueString(text);
                ProcessOpEvent(this);
            }
            return true;
        }

        protected override bool WriteValue(int value)
        {
            int index = m_enumItems.FindIndex(item => item.EnumItemValue == value);
            return index >= 0 && ProcessWriteStrParam(m_enumItems[index].EnumItemText, m_paramAdr, m_addressCount);
        }
    }
}

namespace LibScaleUnitFormat
{
    /// <summary>The motor and unit kinds of the Kinetix 3 scale units.</summary>
    public static class UnitScaleFormat
    {
        public enum MotorType
        {
            rotary = 0,
            linear = 1
        }
    }
}
