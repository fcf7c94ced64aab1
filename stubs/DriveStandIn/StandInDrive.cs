// Stand-in for a connected drive, as the drive tool hands it to a wizard through the ZenmeTro
// DeviceAccess API. Not the real drive or its communication: it holds parameters by number, with
// value, limits, decimals, units and choice texts, and answers the reads and writes the wizards
// make. A write outside a parameter's limits is refused and leaves the value as it was.
using System;
using System.Collections.Generic;
using System.Globalization;
using ZenmeTro;

namespace DriveStandIn
{
    public class StandInParameter
    {
        public int Number;
        public string Name;
        public string Unit = "";
        public int Value;
        public int Min;
        public int Max;
        public int Default;
        public int Decimals;
        /// <summary>Texts of an enumerated parameter, for the values Min, Min+1, ...</summary>
        public string[] Choices;
        /// <summary>Above 0: a bit field, shown as this many binary digits.</summary>
        public int BinaryDigits;
    }

    public class StandInDrive : DeviceAccess
    {
        public const int NoError = 0;
        public const int GeneralError = 1;
        public const int OutOfRange = 3;

        private readonly Dictionary<int, StandInParameter> parameters = new Dictionary<int, StandInParameter>();

        /// <summary>One line per write asked of the drive, accepted or refused.</summary>
        public readonly List<string> WriteLog = new List<string>();

        /// <summary>The drive's rating text, such as "480V 4.8A".</summary>
        public string ConfigurationText = "";

        public int LogicCommand { get; private set; }
        public int Reference { get; private set; }

        public IEnumerable<StandInParameter> Parameters
        {
            get { return parameters.Values; }
        }

        public StandInParameter this[int number]
        {
            get { return parameters[number]; }
        }

        public StandInParameter Add(int number, string name, string unit, int value, int min, int max, int decimals = 0, params string[] choices)
        {
            StandInParameter p = new StandInParameter { Number = number, Name = name, Unit = unit, Value = value, Default = value, Min = min, Max = max, Decimals = decimals, Choices = choices.Length > 0 ? choices : null };
            parameters[number] = p;
            return p;
        }

        private StandInParameter Find(int port, int number)
        {
            StandInParameter p;
            return port == 0 && parameters.TryGetValue(number, out p) ? p : null;
        }

        public override int GetParameterValue(int nPortValue, int nParameterNumber, out int nParameterValue)
        {
            StandInParameter p = Find(nPortValue, nParameterNumber);
            nParameterValue = p == null ? 0 : p.Value;
            return p == null ? GeneralError : NoError;
        }

        public override int SetParameterValue(int nPortValue, int nParameterNumber, int nParameterValue)
        {
            StandInParameter p = Find(nPortValue, nParameterNumber);
            if (p == null)
            {
                WriteLog.Add(string.Format("P{0} = {1}: refused, no such parameter", nParameterNumber, nParameterValue));
                return GeneralError;
            }
            string text;
            ConvertParameterInternalValueToEngineer(nPortValue, nParameterNumber, nParameterValue, out text);
            if (nParameterValue < p.Min || nParameterValue > p.Max)
            {
                WriteLog.Add(string.Format("P{0} {1} = {2}: refused, outside limits", p.Number, p.Name, text));
                return OutOfRange;
            }
            p.Value = nParameterValue;
            WriteLog.Add(string.Format("P{0} {1} = {2}: written", p.Number, p.Name, text));
            return NoError;
        }

        public override int ConvertParameterInternalValueToEngineer(int nPortValue, int nParameterNumber, int nParameterValue, out string strParameterEngineerValue)
        {
            StandInParameter p = Find(nPortValue, nParameterNumber);
            strParameterEngineerValue = null;
            if (p == null) return GeneralError;
            int index = nParameterValue - p.Min;
            if (p.Choices != null && index >= 0 && index < p.Choices.Length)
                strParameterEngineerValue = p.Choices[index];
            else if (p.BinaryDigits > 0)
                strParameterEngineerValue = Convert.ToString(nParameterValue, 2).PadLeft(p.BinaryDigits, '0');
            else
                strParameterEngineerValue = (nParameterValue / Math.Pow(10, p.Decimals)).ToString("F" + p.Decimals, CultureInfo.CurrentCulture);
            return NoError;
        }

        public override int ConvertParameterEngineerValueStringToInternal(int nPortValue, int nParameterNumber, string strParameterEngineerValue, out int nParameterValue)
        {
            StandInParameter p = Find(nPortValue, nParameterNumber);
            nParameterValue = 0;
            if (p == null || strParameterEngineerValue == null) return GeneralError;
            if (p.Choices != null)
            {
                int i = Array.FindIndex(p.Choices, c => string.Equals(c, strParameterEngineerValue.Trim(), StringComparison.OrdinalIgnoreCase));
                if (i >= 0)
                {
                    nParameterValue = p.Min + i;
                    return NoError;
                }
            }
            if (p.BinaryDigits > 0)
            {
                try { nParameterValue = Convert.ToInt32(strParameterEngineerValue.Trim(), 2); }
                catch (FormatException) { return GeneralError; }
                return NoError;
            }
            double eng;
            if (!double.TryParse(strParameterEngineerValue, NumberStyles.Float, CultureInfo.CurrentCulture, out eng)) return GeneralError;
            double raw = Math.Round(eng * Math.Pow(10, p.Decimals));
            if (raw < int.MinValue || raw > int.MaxValue) return OutOfRange;
            nParameterValue = (int)raw;
            return NoError;
        }

        public override int GetParameterEngineerValueString(int nPortValue, int nParameterNumber, out string strParameterEngineerValue)
        {
            StandInParameter p = Find(nPortValue, nParameterNumber);
            strParameterEngineerValue = null;
            return p == null ? GeneralError : ConvertParameterInternalValueToEngineer(nPortValue, nParameterNumber, p.Value, out strParameterEngineerValue);
        }

        public override int SetParameterEngineerValueString(int nPortValue, int nParameterNumber, string strParameterEngineerValue)
        {
            int value;
            int rc = ConvertParameterEngineerValueStringToInternal(nPortValue, nParameterNumber, strParameterEngineerValue, out value);
            return rc != NoError ? rc : SetParameterValue(nPortValue, nParameterNumber, value);
        }

        public override int GetEnumText(int nPortValue, int nParameterNumber, int nEnumValue, out string strEnumText)
        {
            StandInParameter p = Find(nPortValue, nParameterNumber);
            strEnumText = null;
            if (p == null || p.Choices == null || nEnumValue < p.Min || nEnumValue - p.Min >= p.Choices.Length) return GeneralError;
            strEnumText = p.Choices[nEnumValue - p.Min];
            return NoError;
        }

        public override int GetFullParameterDescription(int nPortValue, int nParameterNumber, out structFullParameterInfo structFullParameter)
        {
            structFullParameter = new structFullParameterInfo();
            structFullParameter.SetToDefault();
            StandInParameter p = Find(nPortValue, nParameterNumber);
            if (p == null) return GeneralError;
            structFullParameter.strName = p.Name;
            structFullParameter.strUnit = p.Unit;
            structFullParameter.nValue = p.Value;
            structFullParameter.nMinValue = p.Min;
            structFullParameter.nMaxValue = p.Max;
            structFullParameter.nDefaultValue = p.Default;
            structFullParameter.descriptorAttributes.nParameterDecimalDigits = p.Decimals;
            structFullParameter.descriptorAttributes.bParameterWritableType = true;
            structFullParameter.descriptorAttributes.bParameterEnumTextType = p.Choices != null;
            structFullParameter.Exists_Valid = true;
            return NoError;
        }

        public override int GetDescriptorAttributes(int nPortValue, int nParameterNumber, out structParameterDescriptorAttributes DescriptorAttributes)
        {
            structFullParameterInfo info;
            int rc = GetFullParameterDescription(nPortValue, nParameterNumber, out info);
            DescriptorAttributes = info.descriptorAttributes;
            return rc;
        }

        public override IRAAcquisitionUpdate GetNewAcquisitionUpdate(CommLostEventHandler commLostEventHandler)
        {
            return new StandInAcquisition(this, commLostEventHandler);
        }

        public override int GetPortValue(out int InitializePortValue)
        {
            InitializePortValue = 0;
            return NoError;
        }

        public override int GetConnectedPortValue(out int nConnectedPortValue)
        {
            nConnectedPortValue = 0;
            return NoError;
        }

        public override int GetDeviceConfigurationText(int nPortValue, out string strConfigurationText)
        {
            strConfigurationText = ConfigurationText;
            return NoError;
        }

        public override int IsDeviceOnline(out bool bDeviceIsOnline)
        {
            bDeviceIsOnline = true;
            return NoError;
        }

        public override int IsMultiDriveMode(out bool bMultiDriveMode)
        {
            bMultiDriveMode = false;
            return NoError;
        }

        public override int SetControlState(int nApplicationTimeOutValue)
        {
            return NoError;
        }

        public override int SetLogicCommandAndReference(int nLogicCommandValue, int nReferenceValue)
        {
            LogicCommand = nLogicCommandValue;
            Reference = nReferenceValue;
            return NoError;
        }

        /// <summary>Status bit 0 (running) follows the start and stop bits of the last command;
        /// the feedback follows the reference while running.</summary>
        public override int GetLogicStatusAndFeedBack(out int nLogicStatusValue, out int nFeedBackValue)
        {
            bool running = (LogicCommand & 2) != 0 && (LogicCommand & 1) == 0;
            nLogicStatusValue = running ? 1 : 0;
            nFeedBackValue = running ? Reference : 0;
            return NoError;
        }

        public override int GetPortDeviceSupportBits(int nPortValue, bool bVirtual, out ProductOptionSupportBits supportBits)
        {
            supportBits = new ProductOptionSupportBits();
            return NoError;
        }

        public override int GetPortDeviceExtendedSupportBits(int nPortValue, bool bVirtual, out ExtendedProductOptionSupportBits extendedSupportBits)
        {
            extendedSupportBits = new ExtendedProductOptionSupportBits();
            return NoError;
        }
    }
}
