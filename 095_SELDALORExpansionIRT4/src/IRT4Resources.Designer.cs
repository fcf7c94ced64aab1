namespace SELDALOR.Expansion.IRT4
{
    /// <summary>
    /// Strings of the IRT4 configuration page (IRT4Resources.resx).
    /// </summary>
    internal class IRT4Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("SELDALOR.Expansion.IRT4.IRT4Resources", typeof(IRT4Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string Sensor100Platinum385
        {
            get { return ResourceManager.GetString("Sensor100Platinum385"); }
        }

        internal static string Sensor200Platinum385
        {
            get { return ResourceManager.GetString("Sensor200Platinum385"); }
        }

        internal static string Sensor100Platinum3916
        {
            get { return ResourceManager.GetString("Sensor100Platinum3916"); }
        }

        internal static string Sensor200Platinum3916
        {
            get { return ResourceManager.GetString("Sensor200Platinum3916"); }
        }

        internal static string Sensor100Nickel618
        {
            get { return ResourceManager.GetString("Sensor100Nickel618"); }
        }

        internal static string Sensor200Nickel618
        {
            get { return ResourceManager.GetString("Sensor200Nickel618"); }
        }

        internal static string Sensor120Nickel672
        {
            get { return ResourceManager.GetString("Sensor120Nickel672"); }
        }

        internal static string Sensor10Copper427
        {
            get { return ResourceManager.GetString("Sensor10Copper427"); }
        }

        internal static string Sensor0To500Ohm
        {
            get { return ResourceManager.GetString("Sensor0To500Ohm"); }
        }

        internal static string Sensor0to100mV
        {
            get { return ResourceManager.GetString("Sensor0to100mV"); }
        }

        internal static string SensorThermocoupleB
        {
            get { return ResourceManager.GetString("SensorThermocoupleB"); }
        }

        internal static string SensorThermocoupleC
        {
            get { return ResourceManager.GetString("SensorThermocoupleC"); }
        }

        internal static string SensorThermocoupleE
        {
            get { return ResourceManager.GetString("SensorThermocoupleE"); }
        }

        internal static string SensorThermocoupleJ
        {
            get { return ResourceManager.GetString("SensorThermocoupleJ"); }
        }

        internal static string SensorThermocoupleK
        {
            get { return ResourceManager.GetString("SensorThermocoupleK"); }
        }

        internal static string SensorThermocoupleL
        {
            get { return ResourceManager.GetString("SensorThermocoupleL"); }
        }

        internal static string SensorThermocoupleN
        {
            get { return ResourceManager.GetString("SensorThermocoupleN"); }
        }

        internal static string SensorThermocoupleR
        {
            get { return ResourceManager.GetString("SensorThermocoupleR"); }
        }

        internal static string SensorThermocoupleS
        {
            get { return ResourceManager.GetString("SensorThermocoupleS"); }
        }

        internal static string SensorThermocoupleT
        {
            get { return ResourceManager.GetString("SensorThermocoupleT"); }
        }

        internal static string Reject5060HzYesRangeValue
        {
            get { return ResourceManager.GetString("Reject5060HzYesRangeValue"); }
        }

        internal static string Reject5060HzNoRangeValue
        {
            get { return ResourceManager.GetString("Reject5060HzNoRangeValue"); }
        }

        internal static string Reject5060Hz50OnlyRangeValue
        {
            get { return ResourceManager.GetString("Reject5060Hz50OnlyRangeValue"); }
        }

        internal static string Reject5060Hz60OnlyRangeValue
        {
            get { return ResourceManager.GetString("Reject5060Hz60OnlyRangeValue"); }
        }

        internal static string UnitCRangeValue
        {
            get { return ResourceManager.GetString("UnitCRangeValue"); }
        }

        internal static string UnitFRangeValue
        {
            get { return ResourceManager.GetString("UnitFRangeValue"); }
        }

        internal static string DataFormatRawProportionalRangeValue
        {
            get { return ResourceManager.GetString("DataFormatRawProportionalRangeValue"); }
        }

        internal static string DataFormatEngineeringUnits1RangeValue
        {
            get { return ResourceManager.GetString("DataFormatEngineeringUnits1RangeValue"); }
        }

        internal static string DataFormatEngineeringUnits10RangeValue
        {
            get { return ResourceManager.GetString("DataFormatEngineeringUnits10RangeValue"); }
        }

        internal static string DataFormatPercentRangeRangeValue
        {
            get { return ResourceManager.GetString("DataFormatPercentRangeRangeValue"); }
        }

        internal static string RTDWiringType2WireRangeValue
        {
            get { return ResourceManager.GetString("RTDWiringType2WireRangeValue"); }
        }

        internal static string RTDWiringType3WireRangeValue
        {
            get { return ResourceManager.GetString("RTDWiringType3WireRangeValue"); }
        }

        internal static string RTDWiringType4WireRangeValue
        {
            get { return ResourceManager.GetString("RTDWiringType4WireRangeValue"); }
        }

        internal static string OpenCriuitResponseUpscaleRangeValue
        {
            get { return ResourceManager.GetString("OpenCriuitResponseUpscaleRangeValue"); }
        }

        internal static string OpenCriuitResponseDownscaleRangeValue
        {
            get { return ResourceManager.GetString("OpenCriuitResponseDownscaleRangeValue"); }
        }

        internal static string OpenCriuitResponseHoldLastStateRangeValue
        {
            get { return ResourceManager.GetString("OpenCriuitResponseHoldLastStateRangeValue"); }
        }

        internal static string OpenCriuitResponseZeroRangeValue
        {
            get { return ResourceManager.GetString("OpenCriuitResponseZeroRangeValue"); }
        }
    }
}
