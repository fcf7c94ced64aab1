/*
 * Builds plug-in module objects from the device database: it picks the model class for a physical
 * ID, then fills an instance from that module's XML element. InitializeFromTDB checks the object's
 * run-time type and calls one of three Init extensions. Each Init asks SuperTDB.Instance whether
 * the module is valid for the firmware and, only if it is, fetches the element. InitUPModuleBase
 * fills the shared fields first, either from the element or, when there is none, from the call's
 * own IDs with an "unknown" name. The IO and trim-pot versions then add their channel counts only
 * when an element was found.
 */
using System;
using System.Xml.Linq;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    public static class UPModuleExtensions
    {
        /// <summary>
        /// Returns null for an ID that is not a UP module. The IO test runs before the trim-pot
        /// test, so an ID that passes both gives UPIOModule, and any other UP module falls back to
        /// the base UPModule.
        /// </summary>
        public static Type GetUPModuleType(ushort physicalID)
        {
            if (PPICDConstants.IsUPModule(physicalID))
            {
                if (PPICDConstants.IsUPIO(physicalID))
                {
                    return typeof (TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.UPIOModule);
                }
                else if (PPICDConstants.IsUPTrimPot(physicalID))
                {
                    return typeof (TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.UPTrimPot);
                }
                else
                {
                    return typeof (TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.UPModule);
                }
            }
            return null;
        }

        /// <summary>
        /// The derived Init extensions pass their object to InitUPModuleBase as a UPModule, so the
        /// derived-type checks must come first. Testing UPModule first would send IO and trim-pot
        /// objects to the base Init and leave their channel fields unset. A null o throws on
        /// GetType, and an object of none of these types is left as it was.
        /// </summary>
        public static void InitializeFromTDB(ushort venderID, ushort physicalID, ushort revision, object o)
        {
            if (typeof (TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.UPIOModule).IsAssignableFrom(o.GetType()))
            {
                ((TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.UPIOModule)o).Init(venderID, physicalID, revision);
            }
            else if (typeof (TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.UPTrimPot).IsAssignableFrom(o.GetType()))
            {
                ((TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.UPTrimPot)o).Init(venderID, physicalID, revision);
            }
            else if (typeof (TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.UPModule).IsAssignableFrom(o.GetType()))
            {
                ((TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.UPModule)o).Init(venderID, physicalID, revision);
            }
        }

        public static void Init(this UPModule up, ushort venderID, ushort physicalID, ushort revision)
        {
            // If the firmware check fails, no element is fetched and InitUPModuleBase fills in the
            // unknown-module values.
            XElement xEl = SuperTDB.Instance.IsValidUPModuleForFWOS(venderID, physicalID, revision) ? SuperTDB.Instance.GetUPElement(venderID, physicalID, revision) : null;
            UPModuleExtensions.InitUPModuleBase(up, venderID, physicalID, revision, xEl);
        }

        public static void Init(this UPIOModule up, ushort venderID, ushort physicalID, ushort revision)
        {
            XElement xEl = SuperTDB.Instance.IsValidUPModuleForFWOS(venderID, physicalID, revision) ? SuperTDB.Instance.GetUPElement(venderID, physicalID, revision) : null;
            UPModuleExtensions.InitUPModuleBase(up, venderID, physicalID, revision, xEl);

            if (xEl != null)
            {
                // Every count falls back to "0" when its attribute is absent.
                up.NumInputChan = xEl.GetAttributeValue("NumInputChan", "0");

                // for HSC modules with HSC instruction mode the historic count mode is not supported,
                // so no output channels are exposed
                if (PPICDConstants.IsUPIOHSC(physicalID) &&
                    SuperTDB.Instance.IsHscInstructionModeSupported)
                {
                    up.NumOutputChan = 0;
                }
                else
                {
                    up.NumOutputChan = xEl.GetAttributeValue("NumOutputChan", "0");        
                }
                
                up.NumInputConfigChan = xEl.GetAttributeValue("NumInputConfigChan", "0");
                up.NumOutputConfigChan = xEl.GetAttributeValue("NumOutputConfigChan", "0");
                up.NumOfConfigByte = xEl.GetAttributeValue("NumOfConfigByte", "0");
                up.UISupport = xEl.GetAttributeValue("UISupport", "0");
                // This must run after InitUPModuleBase, which sets up.ProductType from the
                // element. It calls the private overload so that product type 43 can map to Analog
                // for HSC IDs.
                up.Type = UPModuleExtensions.GetUPModuleProductType(physicalID, up.ProductType);

                // Unlike the counts, DefConfData has no default. XElement.Attribute returns null
                // for a missing attribute, so the element must carry this one.
                String s = xEl.Attribute("DefConfData").Value;
                up.InitDefConfData(s);
            }
        }

        /// <summary>
        /// Product type 7 maps to Analog, 10 to Digital and 12 to Specialty. Type 43 gives Analog
        /// only when IsUPHSC is true for the ID; otherwise the switch breaks out, and it ends as
        /// Specialty like every unlisted value. For example, 43 with an HSC ID gives Analog here
        /// but Specialty from the public overload below.
        /// </summary>
        private static UPModuleProductType GetUPModuleProductType(ushort physicalID, int productType)
        {
            switch (productType)
            {
                case 7:
                    return UPModuleProductType.Analog;
                case 10:
                    return UPModuleProductType.Digital;
                case 12:
                    return UPModuleProductType.Specialty;
                case 43:
                    if (PPICDConstants.IsUPHSC(physicalID))
                    {
                        return (UPModuleProductType.Analog);
                    }
                    break;
            }
            return (UPModuleProductType.Specialty);
        }

        /// <summary>
        /// This is the same table without a physical ID, so 43 and every unlisted value give
        /// Specialty.
        /// </summary>
        public static UPModuleProductType GetUPModuleProductType(int productType)
        {
            switch (productType)
            {
                case 7:
                    return UPModuleProductType.Analog;
                case 10:
                    return UPModuleProductType.Digital;
                case 12:
                    return UPModuleProductType.Specialty;
                case 43:
                    return UPModuleProductType.Specialty;
            }
            return UPModuleProductType.Specialty;
        }


        public static void Init(this UPTrimPot up, ushort venderID, ushort physicalID, ushort revision)
        {
            XElement xEl = SuperTDB.Instance.IsValidUPModuleForFWOS(venderID, physicalID, revision) ? SuperTDB.Instance.GetUPElement(venderID, physicalID, revision) : null;
            UPModuleExtensions.InitUPModuleBase(up, venderID, physicalID, revision, xEl);

            if (xEl != null)
            {
                // A trim pot gets only its input channel count from the element.
                up.NumInputChan = xEl.GetAttributeValue("NumInputChan", "0");
            }
        }

        private static void InitUPModuleBase(UPModule up, ushort venderID, ushort physicalID, ushort revision, XElement xEl)
        {
            if (xEl != null)
            {
                // The name is read with no default, so the element must have it, while the numeric
                // fields below fall back to 0 or "0.1".
                up.Name = xEl.Attribute("name").Value;
                up.VendorID = xEl.GetAttributeValue("VendorID", "0");
                up.ProductType = xEl.GetAttributeValue("ProductType", "0");
                up.ProductCode = xEl.GetAttributeValue("ProductCode", "0");
                // PhysicalID comes from the element's ModuleID attribute, not from the physicalID
                // argument.
                up.PhysicalID = xEl.GetAttributeValue("ModuleID", "0");
                up.ModuleRev = xEl.GetAttributeValue("ModuleRev", "0");

                up.FWOSRevision = new MajorMinorRevision(xEl.AttributeOrDefault("FWOSVersion", "0.1"));

                // The description lookup uses the IDs just read from the element, cast to ushort,
                // rather than the call's arguments.
                up.Description = PluginModuleInfoExtension.PluginModuleInfoParser.GetPluginModuleDescription((ushort)up.VendorID, (ushort)up.PhysicalID, (ushort)up.ModuleRev);

            }
            else
            {
                // When the module is unknown to the database, the caller's vendor ID, physical ID
                // and revision are kept. Product type and product code become 0, and the name and
                // description both use the same "unknown module" text.
                up.Name = PresentationAndUIRes.UPM2080Unknown;
                up.VendorID = venderID;
                up.ProductType = 0;
                up.ProductCode = 0;
                up.PhysicalID = physicalID;
                up.ModuleRev = revision;
                up.FWOSRevision = new MajorMinorRevision("0.1");
                up.Description = PresentationAndUIRes.UPM2080Unknown;
            }
        }
    }
}
