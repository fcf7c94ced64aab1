/*
 * Manages the global alarm settings and the list of alarms of the open application. Its own
 * properties map to GlobalAlarmSetting and are read and written through the bridge alarm manager.
 * Each child is a GraphicTerminalAlarm holding an ID issued by the bridge and sharing this
 * manager's provider. LoadChildren rebuilds the list from the bridge. CreateAlarm and DeleteAlarm
 * change the bridge first and update Children only when the bridge reports success, so the list
 * follows the application.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JALROTIX.CommonLibrary.Runtime.AlarmManager;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.PVcBridgePackage.Interfaces;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalAlarmManager : GraphicTerminalTypeBase, IGraphicTerminalAlarmManager
    {
        public GraphicTerminalAlarmManager()
        {
            // Display names and design-time names come from GlobalAlarmSetting's properties.
            LoadInternalPropertyList(typeof(GlobalAlarmSetting));
        }

        public override object GetProperty(string propertyName)
        {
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
            // A fresh instance is passed by ref for the bridge to fill. If the fill fails, null is
            // returned rather than the default values.
            var alarmSetting = new GlobalAlarmSetting();
            if (!alarmMgr.GetGlobalAlarmSetting(ref alarmSetting))
            {
                return null;
            }

            var info = BridgeServicesProvider.GetDotnetTypeHelper().GetProperty<GlobalAlarmSetting>(propertyName);
            
            if (info == null)
            {
                return null;
            }

            return info.GetValue(alarmSetting);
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
            return alarmMgr.SetGlobalAlarmSettingProperty(propertyName, value);
        }

        [Description("CreateChild")]
        public IGraphicTerminalAlarm CreateAlarm()
        {
            // The bridge issues the new alarm's ID. No property is set, so the alarm starts with
            // whatever the bridge gives a new spec.
            var alarmMgr = BridgeServicesProvider.GetBridgeService<PVcBridgePackage.Interfaces.IPVcAlarmManager>();
            if (alarmMgr == null)
            {
                return null;
            }

            int id;
            if (!alarmMgr.AddAlarmConfigSpec(out id))
            {
                return null;
            }

            var alarm = new GraphicTerminalAlarm()
            {
                ID = id,
                BridgeServicesProvider = BridgeServicesProvider
            };
            Children.Add(alarm);
            return alarm;
        }

        public bool DeleteAlarm(IGraphicTerminalAlarm iAlarm)
        {
            // Only alarms created by this code can be deleted; any other IGraphicTerminalAlarm
            // returns false.
            var alarm = iAlarm as GraphicTerminalAlarm;
            if (alarm == null)
            {
                return false;
            }
            var alarmMgr = BridgeServicesProvider.GetBridgeService<PVcBridgePackage.Interfaces.IPVcAlarmManager>();
            if (alarmMgr == null)
            {
                return false;
            }
            // The removal is sent as a one-element list, so only the first result counts. The
            // alarm stays in Children when the result list is empty or its first entry is false.
            var deleteList = new List<int>() {alarm.ID};
            List<bool> resultList;
            alarmMgr.RemoveAlarmConfigSpecs(deleteList, out resultList);
            if (resultList.Count < 1 )
            {
                return false;
            }
            if (!resultList[0])
            {
                return false;
            }
            Children.Remove(alarm);
            return true;
        }


        public override bool LoadChildren()
        {
            // Children is cleared first, so a failed load leaves the list empty and returns false.
            Children.Clear();
            var alarmMgr = BridgeServicesProvider.GetBridgeService<PVcBridgePackage.Interfaces.IPVcAlarmManager>();
            if (alarmMgr == null)
            {
                return false;
            }

            List<AlarmConfigSpec> alarmInfos;

            if (!alarmMgr.GetAlarmConfigSpecs(out alarmInfos))
            {
                return false;
            }

            foreach (var alarmInfo in alarmInfos)
            {
                // Each alarm takes its ID from the spec and shares this manager's provider,
                // exactly like one made by CreateAlarm.
                var alarm = new GraphicTerminalAlarm() { ID = alarmInfo.Id, BridgeServicesProvider = BridgeServicesProvider };
                alarm.LoadChildren();
                Children.Add(alarm);
            }
            return true;
        }
    }
}
