/*
 * Describes one safety catalog entry. It is a device in the "Safety" category with a catalog id,
 * the CCW version it targets, and property and keyword values that only this assembly can set.
 */
using System.Collections.Generic;
using SELDALOR.AutomationInterface.Safety.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.DeviceInfo;

namespace SELDALOR.AutomationInterface.Safety.Catalog
{
    public class SafetyData : DeviceData, ISafetyData
    {
        private const string CatagoryName = "Safety";

        public SafetyData(string catalogId)
            : base(CatagoryName, catalogId)
        {
        }

        public int CcwVersion { get; internal set; }
        public Dictionary<string, object> PropertyList { get; internal set; }
        public string Keywords { get; internal set; }
    }
}
