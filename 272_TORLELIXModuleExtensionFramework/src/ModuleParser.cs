/*
 * Builds the list of plugin module descriptions available to the active device. The list comes
 * from XML profiles embedded as resources in a module assembly. A collection definition names that
 * assembly and the profile resources to read. Each profile is parsed into an XML document. Its
 * root gives one shared identity, which is skipped when the required firmware major revision
 * exceeds the device's. It also gives help topics and a list of instances, and each instance
 * becomes a PluginModule if its target families allow the device's category. GetModules is the
 * only entry point, and it depends on the device data manager's active metadata throughout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;

namespace TORLELIX.ModuleExtensionFramework
{
    /// <summary>
    /// Class ModuleParser.
    /// </summary>
    public static class ModuleParser
    {
        private static GSRLogger logger_;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                if (null == logger_)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        /// <summary>
        /// Resolved on each access. ActiveDeviceMetaData supplies the firmware revision and catalog
        /// ID used for filtering.
        /// </summary>
        private static IDeviceDataManager DataMgr { get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager; } }

        /// <summary>
        /// Gets the plugin modules.
        /// </summary>
        /// <returns>List&lt;IModule&gt;.</returns>
        public static List<IModule> GetModules()
        {
            // Every profile is loaded before the firmware check, so a missing resource throws even
            // when the revision is absent.
            List<IModule> modules = new List<IModule>();

            List<XDocument> docs = GetPluginXDocuments();

            // GetModuleIdentity compares against this revision for every profile, so it is checked
            // once here and fails the whole call.
            if (DataMgr.ActiveDeviceMetaData.GsrFWRevision == null)
            {
                var error = "The firmware version got from service provider fail to load.";
                Logger.Error(error);
                throw new Exception(error);
            }

            foreach (var doc in docs)
            {
                if (doc != null)
                {
                    // Null means the profile's firmware requirement is too high, and that profile
                    // adds nothing.
                    var insts = GetModuleInstances(doc.Root);

                    if (insts != null)
                    {
                        modules.AddRange(insts);
                    }
                }
            }

            return modules;
        }

        private static List<XDocument> GetPluginXDocuments()
        {
            var names = GetModulesProfileNames();

            var docs = new List<XDocument>();

            // The assembly is loaded once, and every profile name is looked up in it.
            var assembly = GetModuleAssembly();

            foreach (var name in names)
            {
                var doc = GetPluginXDocumentByName(assembly, name);

                if (doc != null)
                {
                    docs.Add(doc);
                }
            }

            return docs;
        }

        private static XDocument GetPluginXDocumentByName(Assembly assembly, string fileName)
        {
            // Names are used as manifest resource names, so each must match exactly. A missing
            // resource throws rather than being skipped.
            System.IO.Stream stream = assembly.GetManifestResourceStream(fileName);

            if (stream == null)
            {
                var error = string.Format("Can't find the resource {0}.", fileName);
                Logger.Error(error);
                throw new Exception(error);
            }

            // Disposing the reader also closes the resource stream.
            using (StreamReader reader = new StreamReader(stream))
            { 
                string result = reader.ReadToEnd();
                return XDocument.Parse(result);
            }
        }
        
        private static List<string> GetModulesProfileNames()
        {
            var names = new List<string>();

            // Each child of the collection root with a non-blank Profile attribute contributes one
            // name, in document order.
            string definition = PluginDefinitionRes.ModulesCollection;

            XDocument doc = XDocument.Parse(definition);

            if (doc != null && doc.Root != null)
            {
                foreach (var node in doc.Root.Elements())
                {
                    var name = XMLUtil.GetAttrValue<string>(node, PluginXMLConsts.Profile);
                    if (!string.IsNullOrWhiteSpace(name))
                    {
                        names.Add(name);
                    }
                }
            }

            return names;
        }

        private static Assembly GetModuleAssembly()
        {
            string assemblyName = string.Empty;
            string definition = PluginDefinitionRes.ModulesCollection;
            XDocument doc = XDocument.Parse(definition);
            if (doc != null && doc.Root != null)
            {
                // The assembly file is named by the AssemblyName attribute on the collection root
                // and is resolved relative to the folder of the executing assembly.
                assemblyName = XMLUtil.GetAttrValue<string>(doc.Root, "AssemblyName");
            }
            
            string execFile = System.Reflection.Assembly.GetExecutingAssembly().Location;

            string execPath = System.IO.Path.GetDirectoryName(execFile);

            string modulePath = Path.Combine(execPath, assemblyName);

            Assembly assembly = System.Reflection.Assembly.LoadFrom(modulePath);

            return assembly;
        }

        private static List<IModule> GetModuleInstances(XElement root)
        {
            var mods = new List<IModule>();

            // Every direct child of the profile root is read as a help entry. Each entry is an ID
            // attribute plus a HelpTopicID element.
            var commonInfo = GetModuleTypeCommonInfo(root);

            ModuleIdentity identity;
            if (!GetModuleIdentity(root, out identity))
            {
                // Returning null tells GetModules to skip this profile.
                return null; //Continue to find the right module
            }

            var instNode = XMLUtil.GetXElement(root, PluginXMLConsts.InstancesNodePath);

            foreach (var inst in instNode.Elements())
            {
                PluginModule mod;
                if (GetModuleInstance(inst, commonInfo, out mod))
                {
                    // Each module gets its own copy of the shared identity, so changes to one
                    // module's identity do not affect the others.
                    mod.Identity = new ModuleIdentity(identity);
                    mods.Add(mod);
                }
            }

            return mods;
        }

        private static bool GetModuleIdentity(XElement root, out ModuleIdentity identity)
        {
            identity = new ModuleIdentity();
           
            // The revision is read from the MinFWOSVersion attribute on the ModuleType element.
            identity.MinFWOSVersion = new MajorMinorRevision(XMLUtil.GetAttrValue<string>(root, PluginXMLConsts.ModuleTypePath, PluginXMLConsts.MinFWOSVersion));
            
            // Only major revisions are compared. With a device major revision of 2, a requirement
            // of 3.0 rejects the profile, while 2.9 is accepted.
            if (identity.MinFWOSVersion.MajorRev > DataMgr.ActiveDeviceMetaData.GsrFWRevision.MajorRev)
            {
                return false;
            }

            identity.ModuleType = (ModuleType)(XMLUtil.GetElemValue<ushort>(root, PluginXMLConsts.IdentityModuleTypePath));
            identity.ModuleID = XMLUtil.GetElemValue<ushort>(root, PluginXMLConsts.ModuleIDPath);
            identity.VendorID = XMLUtil.GetElemValue<ushort?>(root, PluginXMLConsts.VendorIDPath);
            identity.VendorName = XMLUtil.GetElemValue<string>(root, PluginXMLConsts.VendorNamePath);
            identity.ProductType = XMLUtil.GetElemValue<ushort?>(root, PluginXMLConsts.ProductTypePath);
            identity.ProductCode = XMLUtil.GetElemValue<ushort?>(root, PluginXMLConsts.ProductCodePath);
            identity.CatalogNumber = XMLUtil.GetElemValue<string>(root, PluginXMLConsts.CatalogNumberPath);

            return true;
        }

        /// <summary>
        /// Returns false only when the target family filter rejects the device. Every other field
        /// is filled from the instance element.
        /// </summary>
        private static bool GetModuleInstance(XElement x, ModuleTypeCommonInfo commonInfo, out PluginModule module)
        {
            module = new PluginModule();
                        
            module.TargetFamily = GetModuleTargetFamily(XMLUtil.GetXElement(x, PluginXMLConsts.TargetFamiliesElementPath));
            //Check here if this is supported target or not.
            if (!CheckModuleSupportedTarget(module))
            {
                return false;
            }
            
            module.IsDefault = XMLUtil.GetAttrValue<bool>(x, PluginXMLConsts.Default);
            module.MaxNumInController = XMLUtil.GetAttrValue<byte>(x, PluginXMLConsts.MaxNumInSlots);
            module.DeviceDetailImage = XMLUtil.GetElemValue<string>(x, PluginXMLConsts.DeviceDetailImagePath);
            module.Revision = new MajorMinorRevision(XMLUtil.GetAttrValue<string>(x, PluginXMLConsts.Revision));
            // SupportedSlots is a bit mask, expanded into slot numbers by GetSupportedSlots.
            module.SupportedSlots = GetSupportedSlots(XMLUtil.GetAttrValue<byte>(x, PluginXMLConsts.SupportedSlots));

            module.ModuleIOInfo = GetModuleIODetails(x);

            module.DefaultConfigData = GetDefaultConfigData(XMLUtil.GetXElement(x, PluginXMLConsts.DefaultConfigDataPath));

            // The topic stays empty unless a HelpTopic ID matches a help entry.
            module.HelpTopic = string.Empty;

            var id = XMLUtil.GetElemValue<int?>(x, PluginXMLConsts.HelpTopicIdPath);
            if (id.HasValue)
            {
                // The HelpInfo getter turns a null list into an empty one, so this lookup is valid
                // even when the root had no children. The first entry with a matching ID wins.
                var help = commonInfo.HelpInfo.Where(item => item.ID == id.Value).FirstOrDefault();
                if (help != null)
                {
                    module.HelpTopic = help.Name;
                }
            }
            return true;
        }

        private static ModuleTypeCommonInfo GetModuleTypeCommonInfo(XElement x)
        {
            if (x == null) { return null; }

            return new ModuleTypeCommonInfo()
            {
                HelpInfo = GetHelpInfo(x)
            };
        }

        private static List<ModuleHelpInfo> GetHelpInfo(XElement x)
        {
            // Returns null for a missing or childless element, which ModuleTypeCommonInfo turns
            // into an empty list.
            if (x == null || !x.HasElements){ return null; }
            var infos = new List<ModuleHelpInfo>();

            foreach (var node in x.Elements())
            {
                var info = new ModuleHelpInfo();
                    
                info.ID = XMLUtil.GetAttrValue<int>(node, PluginXMLConsts.ID);
                info.Name = XMLUtil.GetElemValue<string>(node, PluginXMLConsts.HelpTopicIDPath);
                
                infos.Add(info);
            }

            return infos;
        }

        private static bool CheckModuleSupportedTarget(IModule module)
        {
            // A missing or empty TargetFamilies list means the module is offered for every device.
            // The device category is only looked up otherwise.
            if (module.TargetFamily == null || module.TargetFamily.Count == 0)
            {
                return true;
            }
            var device = GetDeviceCatagory();
            if (module.TargetFamily.Contains(device))
            {
                return true;
            }
            return false;
        }
        
        private static List<DeviceCatagory> GetModuleTargetFamily(XElement x)
        {
            if (x == null) { return null; }

            List<DeviceCatagory> result = new List<DeviceCatagory>();

            // Each child element contributes one category read from its TargetFamily element, and
            // duplicates are kept.
            foreach (var node in x.Elements())
            {
                var family = XMLUtil.GetElemValue<DeviceCatagory>(node, PluginXMLConsts.TargetFamilyPath);
                result.Add(family);
            }

            return result;
        }

        private static List<int> GetSupportedSlots(byte value)
        {
            var slots = new List<int>();
            // Bit 0 is the lowest bit of the byte. For example, 0x05 sets bits 0 and 2, which
            // gives slots 1 and 3. A value of 0 gives an empty list.
            BitArray bitArray=new BitArray(new byte[] { value });
            for (int i = 0; i < bitArray.Length; i++)
            {
                if (bitArray[i])
                {
                    slots.Add(i + 1);
                }
            }
            return slots;
        }

        private static DeviceCatagory GetDeviceCatagory()
        {
            // The first enum name that occurs as a substring of the device catalog ID wins, in the
            // order GetEnumNames returns the names. If no name matches, the method throws.
            foreach (var catagory in typeof(DeviceCatagory).GetEnumNames())
            {
                if (DataMgr.ActiveDeviceMetaData.CatalogId.Contains(catagory))
                {
                    return (DeviceCatagory)Enum.Parse(typeof(DeviceCatagory), catagory);
                }
            }
            throw new Exception("Can't find device catagory");
        }
       
        private static byte[] GetDefaultConfigData(XElement x)
        {
            if (x == null || !x.HasElements) { return null; }

            // The length comes from a byte attribute, so it is at most 255. A value of 0 gives
            // null.
            int defaultConfigDataLength = XMLUtil.GetAttrValue<byte>(x, PluginXMLConsts.NumOfBytes);
            if (defaultConfigDataLength <= 0) { return null; }

            var configData = new byte[defaultConfigDataLength];

            int dataIndex = 0;
            // Each child's text becomes a ushort, which is written as two bytes. Bytes beyond the
            // declared length are dropped. For example, a length of 3 with two children writes the
            // first three of four bytes, and unfilled bytes stay 0.
            foreach (var node in x.Elements())
            {
                ushort value;
                ConvertUtil.StringToNumber(node.Value, out value);
                
                var data = ConvertUtil.ToBytes(value, sizeof(ushort));
                foreach (var b in data)
                {
                    if (dataIndex < defaultConfigDataLength)
                    {
                        configData[dataIndex] = b;
                        dataIndex++;
                    }
                }
            }

            return configData;
        }

        private static ModuleIO GetModuleIODetails(XElement x)
        {
            var io = new ModuleIO();

            var numIn = XMLUtil.GetXElement(x, PluginXMLConsts.NumOfInputsElementPath);
            // Inputs and outputs are read the same way, each from its own NumOfInputs or
            // NumOfOutputs element.
            io.UsableInputInfo = GetIOInfo(numIn);

            var numOut = XMLUtil.GetXElement(x, PluginXMLConsts.NumOfOutputsElementPath);
            io.UsableOutputInfo = GetIOInfo(numOut);

            return io;    
        }

        private static IOInfo GetIOInfo(XElement x)
        {
            // Reads the terminal count from the element's Value child and the first offset from
            // its OffsetPosition child.
            return  new IOInfo()
            {
                TerminalNumber = XMLUtil.GetElemValue<int>(x, string.Format(PluginXMLConsts.ValueElementPath, x.Name)),
                FirstOffset = XMLUtil.GetElemValue<int>(x, string.Format(PluginXMLConsts.OffsetPositionElementPath, x.Name))
            };
        }
    }
}
