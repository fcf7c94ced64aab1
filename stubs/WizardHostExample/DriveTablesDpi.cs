// Parameter tables of the example host (stands in for the drive tool) for the wizards of DPI drives:
// the data logging and drive upload wizards, and the regenerative converter wizard.
using System;
using DriveStandIn;
using ZenmeTro;

namespace WizardHostExample
{
    internal static partial class Program
    {
        /// <summary>A stand-in drive on DPI: it names its protocol and family, takes each port in
        /// use for a real device, and answers the DPI objects that the upload reads of its state:
        /// the product options (device object, attribute 14: none) and the number of parameters
        /// (parameter object, attribute 0). Any other object is answered "not supported".</summary>
        private class DpiDrive : StandInDrive
        {
            public string FamilyText = "";

            public override int GetProtocol(out ProtocolFlags eProtocol)
            {
                eProtocol = ProtocolFlags.DPI;
                return NoError;
            }

            public override int GetDeviceFamilyText(int nPortValue, out string strFamilyText)
            {
                int vendor, family, config;
                bool current;
                string configText;
                int rc = GetPortDeviceInfo(nPortValue, out vendor, out family, out config, out current, out strFamilyText, out configText);
                if (nPortValue == 0) strFamilyText = FamilyText;
                return rc;
            }

            public override int GetPortDeviceType(int nPortValue, out bool bCurrentNodeConnection, out bool bHasRealPort, out bool bHasVirtualPort)
            {
                int[] inUse;
                GetPortsInUse(out inUse);
                bCurrentNodeConnection = nPortValue == 0;
                bHasRealPort = Array.IndexOf(inUse, nPortValue) >= 0;
                bHasVirtualPort = false;
                return bHasRealPort ? NoError : GeneralError;
            }

            public override int GetFullParameterDescription(ParameterID parameterID, out structFullParameterInfo structFullParameter)
            {
                return GetFullParameterDescription(parameterID.Port, parameterID.Number, out structFullParameter);
            }

            public override int ConvertParameterInternalValueToEngineer(ParameterID parameterID, int nParameterValue, out string strParameterEngineerValue)
            {
                return ConvertParameterInternalValueToEngineer(parameterID.Port, parameterID.Number, nParameterValue, out strParameterEngineerValue);
            }

            public override int SendGeneric(int nPortValue, bool bPortIsVirtual, int nService, int nClass, int nInstance, int nAttribute, ref byte[] DataArray, ref int nDataSize)
            {
                byte[] answer = null;
                int last;
                if (!bPortIsVirtual && nClass == 1 && nInstance == 0 && nAttribute == 14)
                    answer = new byte[8];
                else if (!bPortIsVirtual && nClass == 3 && nInstance == 0 && nAttribute == 0 && GetLastParameterNumber(nPortValue, out last) == NoError)
                    answer = BitConverter.GetBytes((short)last);
                if (answer == null)
                {
                    m_strLastError = "DPI object not supported by the device";
                    return GeneralError;
                }
                Array.Copy(answer, DataArray, answer.Length);
                nDataSize = answer.Length;
                return NoError;
            }

            public override int SendGeneric(int nPortValue, int nService, int nClass, int nInstance, int nAttribute, ref byte[] DataArray, ref int nDataSize)
            {
                return SendGeneric(nPortValue, false, nService, nClass, nInstance, nAttribute, ref DataArray, ref nDataSize);
            }
        }

        /// <summary>A PowerFlex 70 on DPI as far as the data logging and upload wizards read it: its
        /// display parameters P1-P12, the values that a log records and an upload lists.</summary>
        private static StandInDrive CreateDpiDrive()
        {
            DpiDrive d = new DpiDrive { ConfigurationText = "480V 4.8A", FamilyText = "PowerFlex 70", FamilyCode = 50 };
            d.Add(1, "Output Freq", "Hz", 300, -4000, 4000, 1);
            d.Add(2, "Commanded Freq", "Hz", 300, -4000, 4000, 1);
            d.Add(3, "Output Current", "Amps", 21, 0, 96, 1);
            d.Add(4, "Torque Current", "Amps", 15, -96, 96, 1);
            d.Add(5, "Flux Current", "Amps", 14, 0, 96, 1);
            d.Add(6, "Output Voltage", "VAC", 2300, 0, 6900, 1);
            d.Add(7, "Output Power", "kW", 9, 0, 300, 1);
            d.Add(8, "Output Powr Fctr", "", 80, 0, 100, 2);
            d.Add(9, "Elapsed MWh", "MWh", 12, 0, 999999, 1);
            d.Add(10, "Elapsed Run Time", "Hrs", 1250, 0, 999999, 1);
            d.Add(11, "MOP Frequency", "Hz", 0, -4000, 4000, 1);
            d.Add(12, "DC Bus Voltage", "VDC", 6500, 0, 10000, 1);
            return d;
        }

        /// <summary>A DPI drive with a regenerative converter on port 13 (group 163), as far as the
        /// converter wizard reads it.</summary>
        private static StandInDrive CreateRegenDrive()
        {
            DpiDrive d = new DpiDrive { ConfigurationText = "480V 14A", FamilyText = "PowerFlex 700" };
            d.AddPort(13, 163, 1);
            d.Add(63, "Regen Start Mode", "", 0, 0, 1, 0, "Manual", "Automatic");
            d.AddAt(13, 30, "Nom Line Freq", "", 1, 0, 1, 0, "50 Hz", "60 Hz");
            d.AddAt(13, 32, "Apparent Power", "kVA", 1000, 1, 100000, 1);
            d.AddAt(13, 34, "Dist Trans Imp", "%", 50, 0, 200, 1);
            d.AddAt(13, 45, "DC Bus Ref Sel", "", 0, 0, 2, 0, "Internal", "Parameter", "Analog In");
            d.AddAt(13, 52, "Conn DC Bus Cap", "uF", 4700, 0, 100000);
            d.AddAt(13, 100, "Current Limit", "%", 1500, 0, 2000, 1);
            d.AddAt(13, 104, "Regen Power Lim", "%", -500, -2000, 0, 1);
            d.AddAt(13, 105, "Motor Power Lim", "%", 500, 0, 2000, 1);
            return d;
        }
    }
}
