/*
 * Roots the screen subtree and also exposes the design-time settings as this node's own
 * properties. Children are built from the screen manager service's screen list, and the node class
 * is chosen from each device's type string. Each new screen loads its panel devices at once.
 * Property values go through the settings manager service: a read fetches a whole
 * DesigntimeSettings object and picks one property by reflection, and a write passes the
 * design-time name straight to the service.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.CommonLibrary.Runtime.SettingsManager;
using PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalScreenManager : GraphicTerminalTypeBase, IGraphicTerminalScreenManager
    {
        public GraphicTerminalScreenManager()
        {
            // The property list comes from DesigntimeSettings rather than from a screen type,
            // because this node's properties are those settings.
            base.LoadInternalPropertyList(typeof(DesigntimeSettings));

            InternalDefaultChildrenCount = 1;
        }

        [Description("CreateChild")]
        public IGraphicTerminalScreen CreateScreen()
        {
            IPVcScreenManager screenService = BridgeServicesProvider.GetBridgeService<IPVcScreenManager>();

            if (screenService == null) return null;
            // No screen is created once the child list already holds 101 entries; that count
            // includes alarm and diagnostics screens.
            if (Children.Count >= 101) return null;

            int id;
            if (!screenService.CreateScreen(out id)) return null;

            var newScreen = new GraphicTerminalScreen
            {
                ID = id,
                BridgeServicesProvider = BridgeServicesProvider
            };
            newScreen.LoadChildren();
            Children.Add(newScreen);
            return newScreen;
        }

        public bool DeleteScreen(IGraphicTerminalScreen iScreen)
        {
            // Only plain screens can be deleted here; an alarm or diagnostics screen node fails
            // the cast and returns false.
            var screen = iScreen as GraphicTerminalScreen;
            if (screen == null) return false;
            var screenService = BridgeServicesProvider.GetBridgeService<IPVcScreenManager>();
            if (screenService == null) return false;
            if (!screenService.DeleteScreen(screen.ID, 0, "")) return false;

            Children.Remove(screen);
            return true;
        }

        public override object GetProperty(string propertyName)
        {
            // Unlike the other overrides, this one matches the name against PropertyList by Name
            // and then takes its design-time name; an unmatched name returns null.
            IGraphicTerminalPropertyInfo propInfo = PropertyList.Find(x=>x.Name == propertyName);
            if (propInfo == null) return null;
            propertyName = propInfo.DesigntimeName;
            // get the matching ie the implementation property
            // get the value from the driver
            var propService = BridgeServicesProvider.GetBridgeService<IPVcSettingsManager>();
            if (propService == null) return null;

            var currentSettigs = new DesigntimeSettings();
            // The settings object is passed by reference, so the service can replace it; a null
            // result after the call returns null.
            propService.GetDesigntimeProperties(ref currentSettigs);

            if (currentSettigs == null) return null;
            PropertyInfo tmpProp = BridgeServicesProvider.GetDotnetTypeHelper().GetProperty<DesigntimeSettings>(propertyName);
            if (tmpProp == null) return null;
            return tmpProp.GetValue(currentSettigs);
        }

        public override bool SetProperty(string propertyName, object value)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);
            if (propertyName == null) return false;
            var propService = BridgeServicesProvider.GetBridgeService<IPVcSettingsManager>();
            if (propService == null) return false;
            return propService.SetDesigntimeProperty(propertyName,value);
        }

        public override bool LoadChildren()
        {
            Children.Clear();
            IPVcScreenManager screenService = BridgeServicesProvider.GetBridgeService<IPVcScreenManager>();
            if (screenService == null) return false;
            List<JALROTIX.CommonLibrary.Runtime.Device> deviceList;

            if (!screenService.GetScreens(out deviceList)) return false;

            foreach (var device in deviceList)
            {
                // The type string decides the node class: "IMvScreen" gives a plain screen,
                // "IMvAlarmBanner" an alarm screen and "IMvAlertBanner" a diagnostics screen. Any
                // other type is skipped and gets no node.
                if (device.DeviceType == "IMvScreen")
                {
                    var newScreen = new GraphicTerminalScreen
                    {
                        ID = device.Id,
                        BridgeServicesProvider = BridgeServicesProvider
                    };

                    newScreen.LoadChildren();
                    Children.Add(newScreen);
                }
                else if (device.DeviceType == "IMvAlarmBanner")
                {
                    var newScreen = new GraphicTerminalAlarmScreen
                    {
                        ID = device.Id,
                        BridgeServicesProvider = BridgeServicesProvider
                    };

                    newScreen.LoadChildren();
                    Children.Add(newScreen);
                }
                else if (device.DeviceType == "IMvAlertBanner")
                {
                    var newScreen = new GraphicTerminalDiagnosticsScreen
                    {
                        ID = device.Id,
                        BridgeServicesProvider = BridgeServicesProvider
                    };

                    newScreen.LoadChildren();
                    Children.Add(newScreen);
                }
            }

            return true;
        }
    }
}
