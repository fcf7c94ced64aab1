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
        /// <summary>The port of the device that holds the parameter (0: the drive).</summary>
        public int Port;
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
        /// <summary>An indirect (selector) parameter: the parameters it may point at (number 0:
        /// none). Its value is port * 10000 + number of the one chosen, as the wizard library
        /// reads it; its text is that parameter's name.</summary>
        public ParameterID[] Links;
        /// <summary>A REAL (32-bit float) parameter: value and limits hold the float's bits.</summary>
        public bool Real;
    }

    public class StandInDrive : DeviceAccess
    {
        public const int NoError = 0;
        public const int GeneralError = 1;
        public const int OutOfRange = 3;

        private readonly Dictionary<long, StandInParameter> parameters = new Dictionary<long, StandInParameter>();

        /// <summary>The devices on the drive's ports besides the drive (port 0): family and
        /// configuration codes.</summary>
        private readonly SortedDictionary<int, int[]> ports = new SortedDictionary<int, int[]>();

        private static long Key(int port, int number)
        {
            return ((long)port << 32) | (uint)number;
        }

        /// <summary>Puts a device on a port (an option module, or a second control board).</summary>
        public void AddPort(int port, int familyCode, int configCode)
        {
            ports[port] = new[] { familyCode, configCode };
        }

        /// <summary>One line per write asked of the drive, accepted or refused.</summary>
        public readonly List<string> WriteLog = new List<string>();

        /// <summary>The drive's rating text, such as "480V 4.8A".</summary>
        public string ConfigurationText = "";

        /// <summary>Family and configuration codes of the drive (port 0), as the wizards check
        /// them; the stand-in has no other ports.</summary>
        public int FamilyCode;
        public int ConfigCode;

        /// <summary>The drive's port through which the tool is connected (0: the drive itself).</summary>
        public int ConnectedPort;

        public int LogicCommand { get; private set; }
        public int Reference { get; private set; }

        public IEnumerable<StandInParameter> Parameters
        {
            get { return parameters.Values; }
        }

        public StandInParameter this[int number]
        {
            get { return parameters[Key(0, number)]; }
        }

        /// <summary>Adds a REAL parameter; its value and limits are held as the float's bits, as a
        /// drive reports them.</summary>
        public StandInParameter AddReal(int number, string name, string unit, double value, double min, double max, int decimals)
        {
            StandInParameter p = Add(number, name, unit, Bits(value), Bits(min), Bits(max), decimals);
            p.Real = true;
            return p;
        }

        public static int Bits(double value)
        {
            return BitConverter.ToInt32(BitConverter.GetBytes((float)value), 0);
        }

        public static float Float(int bits)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(bits), 0);
        }

        private static bool OutsideLimits(StandInParameter p, int value)
        {
            if (p.Real) return Float(value) < Float(p.Min) || Float(value) > Float(p.Max);
            return value < p.Min || value > p.Max;
        }

        /// <summary>Adds an indirect parameter pointing at one of the given parameters, each given
        /// as port * 10000 + number (0: none).</summary>
        public StandInParameter AddIndirect(int number, string name, int value, params int[] choices)
        {
            return AddIndirectAt(0, number, name, value, choices);
        }

        public StandInParameter AddIndirectAt(int port, int number, string name, int value, params int[] choices)
        {
            StandInParameter p = AddAt(port, number, name, "", value, 0, 999999);
            p.Links = Array.ConvertAll(choices, n => new ParameterID(n / 10000, n % 10000, ParameterType.RealParameter));
            return p;
        }

        private string LinkName(ParameterID link)
        {
            StandInParameter p;
            if (link.Number == 0) return "Disabled";
            return parameters.TryGetValue(Key(link.Port, link.Number), out p) ? p.Name : link.ToString();
        }

        public StandInParameter Add(int number, string name, string unit, int value, int min, int max, int decimals = 0, params string[] choices)
        {
            return AddAt(0, number, name, unit, value, min, max, decimals, choices);
        }

        /// <summary>Adds a parameter of the device on the given port.</summary>
        public StandInParameter AddAt(int port, int number, string name, string unit, int value, int min, int max, int decimals = 0, params string[] choices)
        {
            StandInParameter p = new StandInParameter { Port = port, Number = number, Name = name, Unit = unit, Value = value, Default = value, Min = min, Max = max, Decimals = decimals, Choices = choices.Length > 0 ? choices : null };
            parameters[Key(port, number)] = p;
            return p;
        }

        /// <summary>"P25" for the drive's parameter 25, "10:P910" for parameter 910 of port 10.</summary>
        public static string Name(StandInParameter p)
        {
            return (p.Port == 0 ? "" : p.Port + ":") + "P" + p.Number;
        }

        private StandInParameter Find(int port, int number)
        {
            StandInParameter p;
            return parameters.TryGetValue(Key(port, number), out p) ? p : null;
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
            if (OutsideLimits(p, nParameterValue))
            {
                WriteLog.Add(string.Format("{0} {1} = {2}: refused, outside limits", Name(p), p.Name, text));
                return OutOfRange;
            }
            p.Value = nParameterValue;
            WriteLog.Add(string.Format("{0} {1} = {2}: written", Name(p), p.Name, text));
            return NoError;
        }

        public override int ConvertParameterInternalValueToEngineer(int nPortValue, int nParameterNumber, int nParameterValue, out string strParameterEngineerValue)
        {
            StandInParameter p = Find(nPortValue, nParameterNumber);
            strParameterEngineerValue = null;
            if (p == null) return GeneralError;
            int index = nParameterValue - p.Min;
            if (p.Links != null)
                strParameterEngineerValue = LinkName(new ParameterID(nParameterValue / 10000, nParameterValue % 10000, ParameterType.RealParameter));
            else if (p.Choices != null && index >= 0 && index < p.Choices.Length)
                strParameterEngineerValue = p.Choices[index];
            else if (p.BinaryDigits > 0)
                strParameterEngineerValue = Convert.ToString(nParameterValue, 2).PadLeft(p.BinaryDigits, '0');
            else if (p.Real)
                strParameterEngineerValue = Float(nParameterValue).ToString("F" + p.Decimals, CultureInfo.CurrentCulture);
            else
                strParameterEngineerValue = (nParameterValue / Math.Pow(10, p.Decimals)).ToString("F" + p.Decimals, CultureInfo.CurrentCulture);
            return NoError;
        }

        public override int ConvertParameterEngineerValueStringToInternal(int nPortValue, int nParameterNumber, string strParameterEngineerValue, out int nParameterValue)
        {
            StandInParameter p = Find(nPortValue, nParameterNumber);
            nParameterValue = 0;
            if (p == null || strParameterEngineerValue == null) return GeneralError;
            if (p.Links != null)
            {
                ParameterID link = Array.Find(p.Links, l => string.Equals(LinkName(l), strParameterEngineerValue.Trim(), StringComparison.OrdinalIgnoreCase));
                if (link != null)
                {
                    nParameterValue = link.Port * 10000 + link.Number;
                    return NoError;
                }
            }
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
            if (p.Real)
            {
                nParameterValue = Bits(eng);
                return NoError;
            }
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
            if (p.Real) structFullParameter.descriptorAttributes.nParameterDataType = eRADrvDataType._DATATYPE_REAL_32;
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

        public override int GetParametersForIndirects(int nPortValue, ParameterID indirectParameter, out ParameterName_ID[] parameterIDs)
        {
            StandInParameter p = Find(indirectParameter.Port, indirectParameter.Number);
            parameterIDs = p == null || p.Links == null ? null : Array.ConvertAll(p.Links, l => new ParameterName_ID(l, LinkName(l)));
            return parameterIDs == null ? GeneralError : NoError;
        }

        public override int GetParameterValue(ParameterID parameterID, out int nParameterValue)
        {
            return GetParameterValue(parameterID.Port, parameterID.Number, out nParameterValue);
        }

        public override int SetParameterValue(ParameterID parameterID, int nParameterValue)
        {
            return SetParameterValue(parameterID.Port, parameterID.Number, nParameterValue);
        }

        public override int GetParameterEngineerValueString(ParameterID parameterID, out string strParameterEngineerValue)
        {
            return GetParameterEngineerValueString(parameterID.Port, parameterID.Number, out strParameterEngineerValue);
        }

        public override int GetNonValueOnlineParameterInfo(ParameterID parameterID, out structFullParameterInfo structFullParameter)
        {
            return GetFullParameterDescription(parameterID.Port, parameterID.Number, out structFullParameter);
        }

        public override int GetDoesParameterExists(ParameterID parameterID, out bool bDoesExist)
        {
            bDoesExist = parameterID != null && Find(parameterID.Port, parameterID.Number) != null;
            return NoError;
        }

        public override int GetLastParameterNumber(int nPortValue, out int nParameterNumber)
        {
            nParameterNumber = 0;
            foreach (StandInParameter p in parameters.Values)
                if (p.Port == nPortValue) nParameterNumber = Math.Max(nParameterNumber, p.Number);
            return nParameterNumber > 0 ? NoError : GeneralError;
        }

        public override int GetPortsInUse(out int[] ArrayPorts)
        {
            List<int> inUse = new List<int> { 0 };
            inUse.AddRange(ports.Keys);
            ArrayPorts = inUse.ToArray();
            return NoError;
        }

        public override int GetPortDeviceInfo(int nPortValue, out int nVendorCode, out int nFamilyCode, out int nConfigurationCode, out bool bCurrentNodeConnection, out string strFamilyText, out string strConfigurationText)
        {
            int[] device;
            bool known = nPortValue == 0 || ports.TryGetValue(nPortValue, out device);
            nVendorCode = 1;
            GetFamilyCode(nPortValue, out nFamilyCode);
            GetConfigCode(nPortValue, out nConfigurationCode);
            bCurrentNodeConnection = nPortValue == 0;
            strFamilyText = known ? (nPortValue == 0 ? "Drive" : "Port " + nPortValue + " device") : null;
            strConfigurationText = nPortValue == 0 ? ConfigurationText : null;
            return known ? NoError : GeneralError;
        }

        public override int GetFamilyCode(int nPortValue, out int nFamilyCode)
        {
            int[] device;
            bool known = ports.TryGetValue(nPortValue, out device);
            nFamilyCode = nPortValue == 0 ? FamilyCode : known ? device[0] : 0;
            return nPortValue == 0 || known ? NoError : GeneralError;
        }

        public override int GetConfigCode(int nPortValue, out int nConfigCode)
        {
            int[] device;
            bool known = ports.TryGetValue(nPortValue, out device);
            nConfigCode = nPortValue == 0 ? ConfigCode : known ? device[1] : 0;
            return nPortValue == 0 || known ? NoError : GeneralError;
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
            nConnectedPortValue = ConnectedPort;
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

        /// <summary>Another connection to the drive: the stand-in drive itself, since every
        /// connection sees the same parameters.</summary>
        public override DeviceAccess Clone()
        {
            return this;
        }

        /// <summary>Brand (vendor), custom code and firmware revision of the drive (port 0).</summary>
        public int BrandCode = 1;
        public int CustomCode;
        public int MajorRev = 1;
        public int MinorRev = 1;

        public override int GetBrandCode(int nPortValue, out int nBrandCode)
        {
            nBrandCode = BrandCode;
            return NoError;
        }

        public override int GetCustomCode(int nPortValue, out int nCustomCode)
        {
            nCustomCode = nPortValue == 0 ? CustomCode : 0;
            return NoError;
        }

        public override int GetProductRev(int nPortValue, out int nMajorRev, out int nMinorRev, out string strProductRev)
        {
            nMajorRev = MajorRev;
            nMinorRev = MinorRev;
            strProductRev = string.Format(CultureInfo.InvariantCulture, "{0}.{1:D3}", MajorRev, MinorRev);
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
