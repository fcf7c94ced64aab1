/*
 * Exposes read-only terminal information plus a writable platform type, and builds the fixed set
 * of settings sub-managers under this node. TerminalSettings is only the template for the property
 * list: values are never stored in it but are fetched on each read, from the application manager
 * for the platform type and from the system info service for everything else. LoadChildren adds
 * six sub-manager nodes, each with ID 0 and this node's BridgeServicesProvider, and then asks each
 * one to load its own children.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SELDALOR.AutomationInterface.GraphicTerminal.Catalog;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    /// <summary>
    /// Property schema read by LoadInternalPropertyList; its property names are the names that
    /// GetProperty and SetProperty switch on.
    /// </summary>
    internal struct TerminalSettings
    {
        [Description("Application Image list")]
        public List<string> AppImageList { get; set; }
        public List<string> FontList { get; set; }
        public List<string> SystemImageList { get; set; }
        public long PlatformMinorVersion { get; set; }
        public long PlatformMajorVersion { get; set; }
        public string SoftwareVersion { get; set; }
        public string PlatformVersion { get; set; }
        public string PlatformType { get; set; }
    }

    internal class GraphicTerminalSettingManager : GraphicTerminalTypeBase, IGraphicTerminalSettingManager
    {
        public GraphicTerminalSettingManager()
        {
            base.LoadInternalPropertyList(typeof (TerminalSettings));
            // Every property except PlatformType is marked read-only, which matches SetProperty
            // accepting only PlatformType.
            foreach (GraphicTerminalPropertyInfo p in InternalPropertyList)
            {
                if (p.Name != "PlatformType")
                    p.CanWrite = false;
            }
        }

        public override object GetProperty(string propertyName)
        {
            // Names are compared here exactly as given, with no mapping from display names to
            // design-time names.
            if (propertyName == "PlatformType")
            {
                IPVcApplicationManager appService = BridgeServicesProvider.GetBridgeService<IPVcApplicationManager>();
                if (appService == null) return null;
                return appService.GetPlatformType();
            }
            IPVcSystemInfo systemInfo = BridgeServicesProvider.GetBridgeService<IPVcSystemInfo>();
            if (systemInfo == null) return null;
            // Unknown names fall through the switch and return null. The lists come back through
            // out parameters as the service supplies them.
            switch (propertyName)
            {
                case "AppImageList":
                    List<string> appImageList;
                    systemInfo.GetAppImageList(out appImageList);
                    return appImageList;
                case "FontList":
                    List<string> fontList;
                    systemInfo.GetFontList(out fontList);
                    return fontList;
                case "SystemImageList":
                    List<string> systemImageList;
                    systemInfo.GetSystemImageList(out systemImageList);
                    return systemImageList;
                case "PlatformMinorVersion":
                    return systemInfo.GetPlatfomrMinorVersion();
                case "PlatformMajorVersion":
                    return systemInfo.GetPlatfomrMajorVersion();
                case "SoftwareVersion":
                    return systemInfo.GetSoftwareVersion();
                case "PlatformVersion":
                    // PlatformVersion is always read with a fixed argument of 0.
                    return systemInfo.GetPlatformVersion(0);
            }
            return null;
        }

        public override bool LoadChildren()
        {
            var mgr = new GraphicTerminalCommSettingManager
            {
                BridgeServicesProvider = BridgeServicesProvider,
                ID = 0
            };
            // The communication settings manager has its property list updated before it joins the
            // tree; the other five are added as they are.
            mgr.UpdatePropertyList();
            Children.Add(mgr);
          
            Children.Add(new GraphicTerminalLanguageSettingManager()
            {
                BridgeServicesProvider = BridgeServicesProvider,
                ID = 0
            });

            Children.Add(new GraphicTerminalUserAccountManager()
            {
                BridgeServicesProvider = BridgeServicesProvider,
                ID = 0
            });

            Children.Add(new GraphicTerminalAdvancedSettingManager()
            {
                BridgeServicesProvider = BridgeServicesProvider,
                ID = 0
            });

            Children.Add(new GraphicTerminalFTPSettingManager()
            {
                BridgeServicesProvider = BridgeServicesProvider,
                ID = 0
            });

            Children.Add(new GraphicTerminalEmailSettingManager()
            {
                BridgeServicesProvider = BridgeServicesProvider,
                ID = 0
            });

            // The result of each child's LoadChildren is ignored, so this method returns true
            // whatever the children report.
            foreach (GraphicTerminalTypeBase childType in Children)
            {
                childType.LoadChildren();
            }
            return true;
        }

        public override bool SetProperty(string propertyName, object value)
        {
            if (propertyName == "PlatformType")
            {
                 IPVcApplicationManager appService = BridgeServicesProvider.GetBridgeService<IPVcApplicationManager>();
                 
                 // A null value, a missing service or a refused write each give false; the value
                 // is passed as its ToString() text.
                 return value != null && appService != null && appService.SetPlatformType(value.ToString());   
            }
            return false;
        }
    }
}
