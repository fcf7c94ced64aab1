/*
 * Maps converter id strings to a single converter instance each, built once in the static
 * constructor. GetFeatureConverter returns that instance, or null for an unknown id. Because
 * instances are shared, every caller asking for an id gets the same object and therefore the same
 * outputMsgs list, which that object's next Convert clears.
 */
using TorvaZa.ConnectedComponentsWorkbench.ControllerChange.FeatureConverters;
using System.Collections.Generic;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    public class FeatureConverterProvider
    {
        /// <summary>
        /// Keys match the converter class names. Dictionary.Add throws on a duplicate key, so each
        /// id can be registered only once, and a new converter becomes reachable only after a line
        /// is added here.
        /// </summary>
        static FeatureConverterProvider()
        {
            converterDic = new Dictionary<string, IFeatureConverter>();
            converterDic.Add("ExpansionIOConverter", new ExpansionIOConverter());
            converterDic.Add("FeatureConverterBase", new FeatureConverterBase());
            converterDic.Add("IdentityConverter", new IdentityConverter());
            converterDic.Add("InterruptConverter", new InterruptConverter());
            converterDic.Add("MotionConverter", new MotionConverter());
            converterDic.Add("SerialPortConverter", new SerialPortConverter());
            converterDic.Add("UPMConfigConverter", new UPMConfigConverter());
            converterDic.Add("EmbeddedIOConverter", new EmbeddedIOConverter());
            converterDic.Add("ModbusMappingConverter", new ModbusMappingConverter());
            converterDic.Add("StartupConverter", new StartupConverter());
            converterDic.Add("UsbPortConverter", new UsbPortConverter());
            converterDic.Add("DateTimeConverter", new DateTimeConverter());
            converterDic.Add("RemoteLCDConverter", new RemoteLCDConverter());
            converterDic.Add("DatalogConverter", new DatalogConverter());
            converterDic.Add("RecipeConverter", new RecipeConverter());
            converterDic.Add("UPMIOConverter", new UPMIOConverter());
            converterDic.Add("UPMMemRTCConverter", new UPMMemRTCConverter());
            converterDic.Add("UPMSerialConverter", new UPMSerialConverter());
            converterDic.Add("UPMTrimPotConverter", new UPMTrimPotConverter());
            converterDic.Add("UPMHSCConverter", new UPMHSCConverter());
            converterDic.Add("FBMotionConverter", new FBMotionConverter());
            converterDic.Add("HSCAppModeConverter", new HSCAppModeConverter());
            converterDic.Add("RealTimeClockConverter", new RealTimeClockConverter());
            converterDic.Add("HSCInstructionConverter", new HSCInstructionConverter());
            converterDic.Add("TCPIPConverter", new TCPIPConverter());
            // Written with its full namespace, so this resolves to the MemoryConverter class in
            // the FeatureConverters namespace.
            converterDic.Add("MemoryConverter", new TorvaZa.ConnectedComponentsWorkbench.ControllerChange.FeatureConverters.MemoryConverter());
            converterDic.Add("Miscella2ConfigConverter", new Miscella2ConfigConverter());
        }

        /// <summary>
        /// Lookup uses the default case-sensitive string comparer. A null converterId makes
        /// TryGetValue throw ArgumentNullException, and a missing key leaves converter null.
        /// </summary>
        public static IFeatureConverter GetFeatureConverter(string converterId)
        {
            IFeatureConverter converter = null;
            converterDic.TryGetValue(converterId, out converter);

            return converter;
        }

        private static Dictionary<string, IFeatureConverter> converterDic;
    }
}
