/*
 * Represents one alarm definition, identified by ID, and reads and writes its properties through
 * the bridge alarm manager. Callers use display names, which are mapped to the design-time names
 * of AlarmConfigSpec. A read fetches the whole AlarmConfigSpec for this ID and picks one property
 * by reflection through the type helper. A write sends a single property value for this ID.
 */
using JALROTIX.CommonLibrary.Runtime.AlarmManager;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.PVcBridgePackage.Interfaces;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalAlarm : GraphicTerminalTypeBase, IGraphicTerminalAlarm
    {
        internal GraphicTerminalAlarm()
        {
            // The property list comes from AlarmConfigSpec, so only that type's properties can be
            // named.
            LoadInternalPropertyList(typeof(AlarmConfigSpec));
        }

        public override bool SetProperty(string propertyName, object value)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);
            if (propertyName == null)
            {
                return false;
            }
            var alarmMgr = BridgeServicesProvider.GetBridgeService<PVcBridgePackage.Interfaces.IPVcAlarmManager>();
            if (alarmMgr == null)
            {
                return false;
            }
            return alarmMgr.SetAlarmConfigSpecProperty(ID, propertyName, value);
        }

        public override object GetProperty(string propertyName)
        {
            // Every failure gives null: an unknown name, no manager, no spec for this ID, or no
            // matching property. A null result therefore cannot be told apart from a property
            // whose value is null.
            var property = PropertyList.Find(x => x.Name == propertyName);
            if (property == null)
            {
                return null;
            }
            propertyName = property.DesigntimeName;
            var alarmMgr = BridgeServicesProvider.GetBridgeService<PVcBridgePackage.Interfaces.IPVcAlarmManager>();
            if (alarmMgr == null)
            {
                return null;
            }

            AlarmConfigSpec alarmConfig;
            if (!alarmMgr.GetAlarmConfigSpec(ID, out alarmConfig))
            {
                return null;
            }

            var info = BridgeServicesProvider.GetDotnetTypeHelper().GetProperty<AlarmConfigSpec>(propertyName);
            if (info == null)
            {
                return null;
            }

            return info.GetValue(alarmConfig);
        }
    }
}
