using System;
using ZenmeTro;

namespace RADrvWizardControls
{
    /// <summary>Engineering (user) texts of a parameter's value and limits.</summary>
    public struct ParameterEngInfo
    {
        public string strEngValue;
        public string strEngMinValue;
        public string strEngMaxValue;
    }

    /// <summary>A parameter's new value: its text, internal value, port and number.</summary>
    public class ParameterValueEventArgs : EventArgs
    {
        public ParameterValueEventArgs(string value, int internalValue, int parameter, int port)
        {
            Value = value;
            InternalValue = internalValue;
            Port = port;
            Parameter = parameter;
        }

        public ParameterValueEventArgs(CachedParameter parameter)
            : this(parameter.Value, parameter.InternalValue, parameter.ParameterNumber, parameter.PortNumber)
        {
        }

        /// <summary>The new value as engineering text.</summary>
        public string Value { get; private set; }

        /// <summary>The parameter's new value.</summary>
        public int InternalValue { get; private set; }

        public int Port { get; private set; }

        /// <summary>The parameter's number.</summary>
        public int Parameter { get; private set; }
    }

    public delegate void ParameterValueEventHandler(object sender, ParameterValueEventArgs e);

    /// <summary>A parameter's new value with its ID (ZenmeTro.ParameterValue_ID).</summary>
    public class ParameterValue_IDChangeEventArgs : EventArgs
    {
        public ParameterValue_IDChangeEventArgs(ParameterValue_ID value)
        {
            ParameterValue_ID = value;
        }

        public ParameterValue_ID ParameterValue_ID { get; private set; }
    }

    public delegate void ParameterValue_IDChangeEventHandler(object sender, ParameterValue_IDChangeEventArgs e);

    /// <summary>
    /// The wizard's copy of one drive parameter. It is read once from the drive; edits change the
    /// copy (InternalValue) and the wizard writes it to the drive when the changes are applied.
    /// </summary>
    public partial class CachedParameter
    {
        private readonly DeviceAccess da;

        /// <summary>Description as read from the drive, with nValue the value being edited.</summary>
        public structFullParameterInfo pi;

        /// <summary>Engineering texts of the value being edited and of the limits.</summary>
        public ParameterEngInfo piEng;

        public CachedParameter(DeviceAccess deviceAccess, int port, int number)
        {
            da = deviceAccess;
            PortNumber = port;
            ParameterNumber = number;
            Refresh();
        }

        public int PortNumber { get; private set; }
        public int ParameterNumber { get; private set; }

        /// <summary>Value on the drive when last read or written.</summary>
        public int DriveInternalValue { get; set; }

        /// <summary>Value first read from the drive.</summary>
        public int OriginalInternalValue { get; private set; }

        public int InternalValue
        {
            get { return pi.nValue; }
        }

        public string DriveEngineeringValue
        {
            get { return ToEng(DriveInternalValue); }
        }

        public string OriginalEngineeringValue
        {
            get { return ToEng(OriginalInternalValue); }
        }

        /// <summary>The engineering value being edited.</summary>
        public string Value
        {
            get { return piEng.strEngValue; }
        }

        /// <summary>True while the edited value differs from the drive's.</summary>
        public structParameterDescriptorAttributes DescriptorAttributes
        {
            get { return pi.descriptorAttributes; }
        }

        public bool IsChanged
        {
            get { return pi.nValue != DriveInternalValue; }
        }

        public ParameterID ParameterID
        {
            get { return new ParameterID(PortNumber, ParameterNumber, ParameterType.RealParameter); }
        }

        public event ParameterValueEventHandler ParameterValueChangeEvent;

        /// <summary>Raised with ParameterValueChangeEvent, the value given with the parameter's ID.</summary>
        public event ParameterValue_IDChangeEventHandler ParameterValue_IDChangeEvent;

        /// <summary>Reads the parameter again from the drive, dropping any edit.</summary>
        public void Refresh()
        {
            structFullParameterInfo info;
            if (da.GetFullParameterDescription(PortNumber, ParameterNumber, out info) != 0)
            {
                info = new structFullParameterInfo();
                info.SetToDefault();
            }
            bool first = pi.strName == null;
            pi = info;
            DriveInternalValue = info.nValue;
            if (first) OriginalInternalValue = info.nValue;
            piEng.strEngMinValue = ToEng(info.nMinValue);
            piEng.strEngMaxValue = ToEng(info.nMaxValue);
            UpdateValue(info.nValue);
        }

        /// <summary>Reads the value from the drive again (as Refresh).</summary>
        public void RefreshValue()
        {
            Refresh();
        }

        /// <summary>The parameter's descriptor attributes; 0 (no error) as the drive calls return.</summary>
        public int GetDescriptorAttributes(out structParameterDescriptorAttributes attributes)
        {
            attributes = pi.descriptorAttributes;
            return 0;
        }

        public string ToEng(int internalValue)
        {
            string eng;
            if (da.ConvertParameterInternalValueToEngineer(PortNumber, ParameterNumber, internalValue, out eng) != 0)
                eng = internalValue.ToString();
            return eng;
        }

        /// <summary>Converts an engineering text; false where the drive cannot read it.</summary>
        public bool TryToInternal(string eng, out int internalValue)
        {
            return da.ConvertParameterEngineerValueStringToInternal(PortNumber, ParameterNumber, (eng ?? "").Trim(), out internalValue) == 0;
        }

        /// <summary>A REAL parameter: its values are the bits of 32-bit floats.</summary>
        public bool IsReal
        {
            get { return pi.descriptorAttributes.nParameterDataType == eRADrvDataType._DATATYPE_REAL_32; }
        }

        /// <summary>Compares two internal values as the parameter's type orders them.</summary>
        public int CompareValues(int a, int b)
        {
            if (!IsReal) return a.CompareTo(b);
            return BitConverter.ToSingle(BitConverter.GetBytes(a), 0).CompareTo(BitConverter.ToSingle(BitConverter.GetBytes(b), 0));
        }

        public bool IsLegal(int internalValue)
        {
            return CompareValues(internalValue, pi.nMinValue) >= 0 && CompareValues(internalValue, pi.nMaxValue) <= 0;
        }

        /// <summary>Sets the edited value from an engineering text; false (and no change) when the
        /// text is no number or lies outside the parameter's limits.</summary>
        public bool SetValue(string engValue)
        {
            int value;
            if (!TryToInternal(engValue, out value) || !IsLegal(value)) return false;
            SetInternalValue(value);
            return true;
        }

        public void SetInternalValue(int value)
        {
            if (value == pi.nValue && piEng.strEngValue != null) return;
            UpdateValue(value);
            ParameterValueChangeEvent?.Invoke(this, new ParameterValueEventArgs(this));
            ParameterValue_IDChangeEvent?.Invoke(this, new ParameterValue_IDChangeEventArgs(new ParameterValue_ID(ParameterID, Value, InternalValue, null)));
        }

        private void UpdateValue(int value)
        {
            pi.nValue = value;
            piEng.strEngValue = ToEng(value);
        }

        /// <summary>Writes the edited value to the drive when it differs from the drive's.</summary>
        public WriteResult Write(bool force)
        {
            WriteResult result = new WriteResult();
            if ((!force && !IsChanged) || !pi.Exists_Valid) return result;
            result.WriteCount++;
            int rc = da.SetParameterValue(PortNumber, ParameterNumber, pi.nValue);
            if (rc == 0)
            {
                DriveInternalValue = pi.nValue;
            }
            else
            {
                result.MajorErrorCount++;
                result.Errors.Add(string.Format("P{0} - {1}: write of {2} refused (code {3})", ParameterNumber, (pi.strName ?? "").Trim(), piEng.strEngValue, rc));
            }
            return result;
        }
    }
}
