/*
 * Generic base for screen nodes: T is the meta-object type whose properties are exposed and which
 * is passed to the screen manager service to select the screen kind. The three empty subclasses at
 * the end bind T to plain, alarm banner and diagnostics screens. Before reading or writing a
 * property, the code makes this screen the service's current screen, so the service acts on the
 * right one. Panel devices on the screen become GraphicTerminalPanelDevice children, which are
 * created, listed and deleted through the panel device and screen manager services. Children
 * changes only after the service succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalScreenBase<T> : GraphicTerminalTypeBase
    {
        public GraphicTerminalScreenBase()
        {
            base.LoadInternalPropertyList(typeof(T));
        }

        public override bool SetProperty(string propertyName, object value)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);
            if (propertyName == null) return false;
            // Writes are refused when the screen cannot be made current, so a value is not applied
            // to whichever screen happens to be current.
            if (!SetCurrentScreenNum()) return false;

            var screenService = BridgeServicesProvider.GetBridgeService<IPVcScreenManager>();
            if (screenService == null) return false;
            return screenService.SetScreenProperty(ID, propertyName, value, typeof (T));
        }

        /// <summary>
        /// Reads this screen's own ScreenNum and switches the service only when it differs from the
        /// current number. For example, ScreenNum 3 while screen 1 is current calls
        /// SetCurrentScreenNumber(3), but with screen 3 current no call is made. Returns false if
        /// the number cannot be read or the switch fails.
        /// </summary>
        private bool SetCurrentScreenNum()
        {
            IPVcScreenManager screenService = BridgeServicesProvider.GetBridgeService<IPVcScreenManager>();
            if (screenService == null) return false;
            object screenNumObj;
            if (!screenService.GetSpecialScreenProperty(ID, "ScreenNum", typeof(T), out screenNumObj)) return false;
            int currentScreenNum;
            screenService.GetCurrentScreenNumber(out  currentScreenNum);
            // Convert.ToInt32 converts the boxed value through IConvertible; a value that cannot
            // be converted throws.
            var screenNum = Convert.ToInt32(screenNumObj);
            if (screenNum != currentScreenNum)
            { 
                if(!screenService.SetCurrentScreenNumber(screenNum)) return false;
            }
            return true;
        }

        public override object GetProperty(string propertyName)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);
            if (propertyName == null) return null;
            var screenService = BridgeServicesProvider.GetBridgeService<IPVcScreenManager>();
            if (screenService == null) return null;
            if (!SetCurrentScreenNum()) return null; 
            object retValue;
            if (!screenService.GetSpecialScreenProperty(ID, propertyName, typeof (T), out retValue)) return null;
            return retValue;
        }


        [Description("CreateChild")]
        public IGraphicTerminalPanelDevice CreatePanelDevice(EnumPanelDeviceType devType)
        {
            var sm = BridgeServicesProvider.GetBridgeService<IPVcScreenManager>();
            if (sm == null) return null;
            
            string name;
            int screenNum;
            // The screen number is looked up by ID, and the screen is made current before the
            // device is added to it.
            if (!sm.GetScreen(ID, out name, out screenNum)) return null;
            if (!sm.SetCurrentScreenNumber(screenNum)) return null;


            var pdService = BridgeServicesProvider.GetBridgeService<IPVcPanelDevices>();
            if (pdService == null) return null;

            int id;
            // The local enum is cast to the library's enum by numeric value, so the two enums must
            // keep matching values. The four 100 arguments are the same for every new device.
            if (!pdService.CreatePanelDevice((JALROTIX.PanelDeviceLibrary.DeviceManager.EnumPanelDeviceType)devType, 100, 100, 100, 100, ID, out id)) return null;

            var newPanelDevice = new GraphicTerminalPanelDevice
            {
                ID = id,
                ScreenID = ID,
                DesignTimeType = GetPanelDeviceInfo(devType).DesignTimeType,
                BridgeServicesProvider = BridgeServicesProvider
            };
            newPanelDevice.LoadChildren();
            Children.Add(newPanelDevice);
            return newPanelDevice;
        }

        /// <summary>
        /// There are two lookups into the panel device library: by enum value when a device is
        /// created, and by the type string reported for a device when existing ones are loaded.
        /// </summary>
        private JALROTIX.PanelDeviceLibrary.PanelDeviceInfo GetPanelDeviceInfo(EnumPanelDeviceType devType)
        {
            return JALROTIX.PanelDeviceLibrary.DeviceManager.FindPanelDeviceInfoByDeviceEnum((JALROTIX.PanelDeviceLibrary.DeviceManager.EnumPanelDeviceType)devType);
        }
        private JALROTIX.PanelDeviceLibrary.PanelDeviceInfo GetPanelDeviceInfo(string type)
        {
            return JALROTIX.PanelDeviceLibrary.DeviceManager.FindPanelDeviceInfoByDeviceType(type);
        }


        public override bool LoadChildren()
        {
            Children.Clear();
            IPVcScreenManager screenService = BridgeServicesProvider.GetBridgeService<IPVcScreenManager>();
            if (screenService == null) return false;
            List<JALROTIX.CommonLibrary.Runtime.Device> deviceList;

            if (!screenService.GetPanelDevices(ID, out deviceList)) return false;

            foreach (var device in deviceList)
            {
                var newPd = new GraphicTerminalPanelDevice
                {
                    ID = device.Id,
                    ScreenID = ID,
                    DesignTimeType = GetPanelDeviceInfo(device.DeviceType).DesignTimeType,
                    BridgeServicesProvider = BridgeServicesProvider
                };

                newPd.LoadChildren();
                Children.Add(newPd);
            }

            return true;
        }

        public bool DeletePanelDevice(IGraphicTerminalPanelDevice pd)
        {
            var panelDevice = pd as GraphicTerminalPanelDevice;
            if (panelDevice == null) return false;
            var pdService = BridgeServicesProvider.GetBridgeService<IPVcPanelDevices>();
            if (pdService == null) return false;

            List<string> deviceNameList;
            // The service deletes a list of IDs, and here the list holds only this device; the
            // returned name list is not used.
            if (!pdService.DeletePanelDevices(ID, new List<int>() { panelDevice.ID}, out deviceNameList)) return false;

            Children.Remove(panelDevice);
            return true;
        }
    }

    internal class GraphicTerminalScreen : GraphicTerminalScreenBase<JALROTIX.PanelDeviceLibrary.MetaObjects.ScreenMetaObject>, IGraphicTerminalScreen
    {
    }

    internal class GraphicTerminalAlarmScreen : GraphicTerminalScreenBase<JALROTIX.PanelDeviceLibrary.MetaObjects.AlarmBannerMetaObject>, IGraphicTerminalAlarmScreen
    {
    }

    internal class GraphicTerminalDiagnosticsScreen : GraphicTerminalScreenBase<JALROTIX.PanelDeviceLibrary.MetaObjects.DiagnosticsMetaObject>, IGraphicTerminalDiagnosticsScreen
    {
    }
}
