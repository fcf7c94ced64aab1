/*
 * Manages a graphic terminal's communication settings. The settings are one JSON document held by
 * a bridge communication service, read and rewritten whole on every operation. Reads go through
 * GetCurrentProtocolString and writes through SetProtocolString; no parsed copy is kept, so each
 * public method parses the current text, edits the device array at Project, ChannelList, Channel,
 * DeviceList and serializes the whole document back. Switching protocol overwrites the document
 * with a built-in template. UpdatePropertyList then derives the cached Protocol from the driver
 * key, and LoadChildren rebuilds one controller child per device entry. Controller edits find
 * devices by their Name field and reach nested values through underscore-separated paths.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PVcBridgePackage.Interfaces;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    /// <summary>
    /// Communication settings manager for graphic terminal
    /// </summary>
    internal class GraphicTerminalCommSettingManager : GraphicTerminalTypeBase, IGraphicTerminalCommSettingManager
    {
        #region Properties

        /// <summary>
        /// Cached protocol. Only UpdatePropertyList assigns it, from the stored document's driver
        /// key, and GetProtocol and AddController read this cache rather than re-reading the
        /// document.
        /// </summary>
        EnumCommProtocol Protocol { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Rebuilds the property list and refreshes Protocol from the stored setting; SetProtocol
        /// calls it after each successful template write, before LoadChildren.
        /// </summary>
        internal void UpdatePropertyList()
        {
            // Cleared first, so a missing or empty setting leaves the list empty, and Protocol
            // keeps whatever value it had before.
            InternalPropertyList.Clear();
            // Null here means no bridge service was available.
            string curCommSetting = GetCurrentProtocolString();

            if (string.IsNullOrEmpty(curCommSetting))
                return;

            string driverKey = curCommSetting;
            // The setting is expected to be JSON with a top-level driver key. If parsing fails or
            // the key is absent, the raw text stays as the key and is searched for the driver
            // substrings; the empty catch exists to keep that raw-text default.
            try { driverKey = (string)JObject.Parse(curCommSetting)["KepwareDriverKey"] ?? curCommSetting; } catch { }
            Protocol = GetProtocolFromRuntime(driverKey);
            // Only the one "protocol" entry is registered, typed as the enum, so GetProperty and
            // SetProperty answer to that single name.
            InternalPropertyList.Add(new GraphicTerminalPropertyInfo() { DesigntimeName = "protocol", Name = "protocol", PropertyType = typeof(EnumCommProtocol), Description = ""});
        }
        /// <summary>
        /// Get the value of the specified property.
        /// </summary>
        /// <param name="propertyName">The name of the property whose value should be retrieved.</param>
        /// <returns>The current value for the specified property.</returns>
        public override object GetProperty(string propertyName)
        {
            // Unknown names give null, and only "protocol" has a getter, which returns the cached
            // Protocol rather than re-reading the bridge.
            if (PropertyList.Exists(x => x.Name == propertyName))
            {
                if (propertyName == "protocol")
                    return GetProtocol();
            }
            return null;
        }
        /// <summary>
        /// >Sets the value of the specified property.
        /// </summary>
        /// <param name="propertyName">The name of the property to set.</param>
        /// <param name="value">The value of the property.</param>
        /// <returns>True if the property is exist</returns>
        public override bool SetProperty(string propertyName, object value)
        {
            // The value must already be a boxed EnumCommProtocol; a string or a plain integer such
            // as 3 fails the type test and returns false without touching the setting.
            if (PropertyList.Exists(x => x.Name == propertyName))
            {
                if (propertyName == "protocol")
                    return value is EnumCommProtocol && SetProtocol((EnumCommProtocol)value);
            }
            return false;
        }

        /// <summary>
        /// Replaces the stored document with the new protocol's default template, so the earlier
        /// devices and channel settings are not carried over. It then re-derives Protocol and
        /// rebuilds the children, in that order. If the write fails, it returns false and refreshes
        /// nothing.
        /// </summary>
        bool SetProtocol(EnumCommProtocol protocol)
        {
            if (!SetProtocolString(GetProtocolString(protocol)))
                return false;

            UpdatePropertyList();
            LoadChildren();
            return true;
        }

        EnumCommProtocol GetProtocol()
        {
            return Protocol;
        }

        /// <summary>
        /// Rebuilds Children from the stored document: one controller per element of the DeviceList
        /// array.
        /// </summary>
        public override bool LoadChildren()
        {
            try
            {
                // Cleared before parsing. On a null or empty setting, invalid JSON or a missing
                // DeviceList, the method returns false and keeps no children, or only those added
                // before the failure.
                Children.Clear();
                string curCommSetting = GetCurrentProtocolString();
                if (curCommSetting == null)
                    return false;

                JObject curCommsJObject = JObject.Parse(curCommSetting);
                JArray devices = GetJArrayOfDevices(curCommsJObject);

                foreach (JToken device in devices)
                {
                    // Each device token is wrapped together with this manager, in array order.
                    Children.Add(new GraphicTerminalController(device, this));
                }
            }
            catch { return false; }
            return true;
        }
        //indefinitely supports multi-layers of JObject
        public bool SetControllerProperty(string controllerName, string propertyName, string value)
        {
            // Edits the first device whose Device.Name equals controllerName. It walks the
            // underscore path from that array element, replaces the token it reaches with the
            // string value and writes the whole document back. The path starts at the element, so
            // it must begin with Device: "Device_Timing_FailAfter" reaches
            // device["Device"]["Timing"]["FailAfter"].
            try
            {
                JObject curCommsJObject = JObject.Parse(GetCurrentProtocolString());
                JArray devices = GetJArrayOfDevices(curCommsJObject);
                foreach (JToken device in devices)
                {
                    // Names are compared exactly and case-sensitively. An entry without a Device
                    // object or a Name throws, and the catch returns false.
                    if (device["Device"]["Name"].ToString() != controllerName)
                        continue;

                    //parse the property names into a hierarchial list of tokens
                    string[] propertyNames = propertyName.Split('_');
                    JToken curToken = device;
                    foreach (string pn in propertyNames)
                    {
                        // A missing key yields null, and then the next step or the Replace throws;
                        // indexing a value or an array by name also throws. The catch turns each
                        // of these into false. Keys that themselves contain an underscore cannot
                        // be addressed this way.
                        curToken = curToken[pn];
                    }

                    //set the value based on the JToken path
                    curToken.Replace(value);

                    // The value is stored as a JSON string, which matches the all-string values in
                    // the templates. Only the bridge's write result is returned; Children are not
                    // reloaded here.
                    return SetProtocolString(curCommsJObject.ToString(Formatting.None));
                }
            }
            catch { }

            // Reached when no device has the name or any step threw.
            return false;
        }
        //indefinitely supports multi-layers of JObject
        public bool GetControllerProperty(string controlName, string propertyName, out string value)
        {
            // Set up front so every failure path returns an empty string.
            value = "";
            try
            {
                JObject curCommsJObject = JObject.Parse(GetCurrentProtocolString());
                JArray devices = GetJArrayOfDevices(curCommsJObject);
                foreach (JToken device in devices)
                {
                    // Same exact, first-match lookup as SetControllerProperty; the path walk below
                    // fails the same way on missing keys.
                    if (device["Device"]["Name"].ToString() != controlName)
                        continue;

                    //parse the property names into a hierarchial list of tokens
                    string[] propertyNames = propertyName.Split('_');
                    JToken curToken = device;
                    foreach (string pn in propertyNames)
                    {
                        curToken = curToken[pn];
                    }

                    // For a string value, ToString gives the bare text without quotes. For an
                    // object it gives indented JSON, so path "Device_Timing" returns the whole
                    // Timing block.
                    value = curToken.ToString();
                    return true;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Removes the first device entry whose Name matches control.Name, writes the document and
        /// reloads the children. If the write fails, it returns false and Children still hold the
        /// old list.
        /// </summary>
        public bool DeleteController(IGraphicTerminalController control)
        {
            try
            {
                JObject curCommsJObject = JObject.Parse(GetCurrentProtocolString());
                JArray devices = GetJArrayOfDevices(curCommsJObject);
                foreach (JToken device in devices)
                {
                    if (device["Device"]["Name"].ToString() != control.Name)
                        continue;

                    // The loop exits right after this removal, so enumeration never resumes over
                    // the changed array.
                    devices.Remove(device);

                    if (!SetProtocolString(curCommsJObject.ToString(Formatting.None)))
                        return false;

                    // Children are rebuilt from the document just written, so the removed
                    // controller no longer appears among them.
                    LoadChildren();
                    return true;
                }
            }
            catch { }

            return false;
        }

        [Description("CreateChild")]
        public IGraphicTerminalController AddController()
        {
            try
            {
                JObject curCommsJObject = JObject.Parse(GetCurrentProtocolString());
                JArray devices = GetJArrayOfDevices(curCommsJObject);
                // The old count becomes the index of the appended device below.
                int number_of_devices = devices.Count;

                // If we are an Ethernet protocol make sure we default to a real IP address.
                // This will prevent the new Device from showing up with an error circle.
                if (!IsSerialProtocol(Protocol))
                {
                    // For Ethernet protocols, adding is refused while any existing device has no
                    // ID. Every new device gets an empty ID further down, so a second add is
                    // refused until the first one's ID is filled in.
                    for (int j = 0; j < number_of_devices; j++)
                    {
                        // A device entry without an ID throws here, and the catch turns that into
                        // a null result.
                        string dc = devices[j]["Device"]["ID"].ToString(Formatting.None);
                        // Serializing a string value keeps its JSON quotes, so an empty ID shows
                        // up as two quote characters, which the last test catches.
                        if (String.IsNullOrEmpty(dc) || (dc == "") || (dc == "\"\""))
                        {
                            return null;
                        }
                    }
                }

                // The last device serves as the model for the new one. With an empty array, index
                // -1 throws and the catch returns null.
                JToken newDevice = devices[number_of_devices - 1];

                // Read from the stored document before the add, so the list holds only the
                // existing devices' names.
                List<string> existingControllerNames = GetAllControllers();

                // Json.NET adds a copy when the token already has a parent. The new element
                // therefore starts as a duplicate of the last device, and editing it leaves the
                // original untouched.
                devices.Add(newDevice);
                JToken createdDevice = devices[number_of_devices];

                // Kept as a reference into the new element, so replacing it below renames only the
                // new device.
                JToken deviceName = createdDevice["Device"]["Name"];
                // The ID is reset AFTER it is defaulted to the value of the
                // last device.
                createdDevice["Device"]["ID"].Replace(string.Empty);

                // Tries PLC-1 through PLC-(n+1) for n existing names. Since n names can block at
                // most n candidates, one candidate is always free. Example: existing PLC-1 and
                // PLC-3 give n = 2 and candidates 1 to 3; PLC-1 is taken, so PLC-2 is used.
                for (int i = 1; i < existingControllerNames.Count + 2; i++)
                {
                    string i_plc_number = "PLC-" + i;
                    if (existingControllerNames.Contains(i_plc_number))
                        continue;

                    deviceName.Replace(i_plc_number);

                    // The whole document, including the appended device, is written in one call. A
                    // failed write returns null before the children are reloaded.
                    if (!SetProtocolString(curCommsJObject.ToString(Formatting.None)))
                        return null;

                    LoadChildren();
                    // The returned controller wraps the token from this method's parsed copy. It
                    // is a separate object from the one LoadChildren just placed in Children.
                    return new GraphicTerminalController(devices[number_of_devices], this);
                }
            }
            catch { }

            return null;
        }

        #endregion

        #region Internal and Private Methods

        /// <summary>
        /// Maps each of the eleven listed protocols to its default template. Any other value gives
        /// an empty string, which SetProtocol passes to the bridge unchanged.
        /// </summary>
        internal static string GetProtocolString(EnumCommProtocol protocol)
        {
            switch (protocol)
            {
                case EnumCommProtocol.ABMicro800Serial:
                    return GetDefaultTemplateABMicro800Serial();
                case EnumCommProtocol.DF1:
                    return GetDefaultTemplateDf1();
                case EnumCommProtocol.DH485:
                    return GetDefaultTemplateDH485();
                case EnumCommProtocol.Modbus:
                    return GetDefaultTemplateModbus();
                case EnumCommProtocol.ModbusASCII:
                    return GetDefaultTemplateModbusASCII();
                case EnumCommProtocol.ModbusUNSOLICITED:
                    return GetDefaultTemplateModbusUNSOLICITED();
                case EnumCommProtocol.ABEthernet:
                    return GetDefaultTemplateABEthernet();
                case EnumCommProtocol.ABMicro800Ethernet:
                    return GetDefaultTemplateABMicro800Ethernet();
                case EnumCommProtocol.CompactLogixEthernet:
                    return GetDefaultTemplateCompactLogixEthernet();
                case EnumCommProtocol.ControlLogixEthernet:
                    return GetDefaultTemplateControlLogixEthernet();
                case EnumCommProtocol.ModbusEthernet:
                    return GetDefaultTemplateModbusEthernet();
            }
            return "";
        }

        /// <summary>
        /// The six listed serial protocols return true. All other values, including the five
        /// Ethernet ones, return false, and in AddController that turns on the empty-ID check.
        /// </summary>
        private bool IsSerialProtocol(EnumCommProtocol protocol)
        {
            if ((protocol == EnumCommProtocol.ABMicro800Serial)  ||
                (protocol == EnumCommProtocol.DF1)      ||
                (protocol == EnumCommProtocol.DH485)    ||
                (protocol == EnumCommProtocol.Modbus)   ||
                (protocol == EnumCommProtocol.ModbusASCII)  ||
                (protocol == EnumCommProtocol.ModbusUNSOLICITED))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null when no bridge service is available. Otherwise it returns whatever the
        /// bridge hands back through the out parameter, starting from an empty string. Callers that
        /// parse the result rely on their catch blocks to treat null or invalid text as failure.
        /// </summary>
        private string GetCurrentProtocolString()
        {
            IPVcCommunicationManager bridge = BridgeServicesProvider.GetBridgeService<IPVcCommunicationManager>();

            if (bridge == null)
                return null;

            string commSetting = "";
            bridge.GetCommunicationSetting(out commSetting);

            return commSetting;
        }

        /// <summary>
        /// Returns false without a bridge, otherwise the bridge's own success flag. Every caller
        /// sends the full serialized document, never a fragment.
        /// </summary>
        private bool SetProtocolString(string protocolString)
        {
            IPVcCommunicationManager bridge = BridgeServicesProvider.GetBridgeService<IPVcCommunicationManager>();

            if (bridge == null)
                return false;

            return bridge.SetCommunicationSetting(protocolString);
        }

        /// <summary>
        /// The substring tests run in order and the first hit wins; they are case-sensitive. Plain
        /// "modbus" is tested by equality because the ascii, unsolicited and ethernet keys all
        /// contain it. Example: "modbus_ascii" fails the equality test and then matches the next
        /// check. A new key must not contain one tested earlier, or it will be shadowed.
        /// </summary>
        EnumCommProtocol GetProtocolFromRuntime(string driverKey)
        {
            if (driverKey.Contains("df1"))
                return EnumCommProtocol.DF1;
            else if (driverKey.Contains("allenbradley_dh485"))
                return EnumCommProtocol.DH485;
            else if (driverKey.Contains("allenbradley_ethernet"))
                return EnumCommProtocol.ABEthernet;
            else if (driverKey.Contains("controllogix_ethernet"))
                return EnumCommProtocol.ControlLogixEthernet;
            else if (driverKey.Contains("compactlogix_ethernet"))
                return EnumCommProtocol.CompactLogixEthernet;
            else if (driverKey.Equals("modbus")) //check for equality because modbus_ethernet also has modbus key
                return EnumCommProtocol.Modbus;
            else if (driverKey.Contains("modbus_ascii"))
                return EnumCommProtocol.ModbusASCII;
            else if (driverKey.Contains("modbus_unsolicited"))
                return EnumCommProtocol.ModbusUNSOLICITED;
            else if (driverKey.Contains("modbus_ethernet"))
                return EnumCommProtocol.ModbusEthernet;
            else if (driverKey.Contains("allenbradley_micro800_serial"))
                return EnumCommProtocol.ABMicro800Serial;
            else if (driverKey.Contains("allenbradley_micro800_ethernet"))
                return EnumCommProtocol.ABMicro800Ethernet;
            
            // Any unmatched key lands here, including raw non-JSON text passed on from
            // UpdatePropertyList.
            return EnumCommProtocol.DF1; //return DF1 driver if nothing is identifiable (likely corrupt xml)
        }


        /// <summary>
        /// Walks a semicolon-separated path of object keys, trimming each segment and skipping
        /// blank ones; "Project; ;ChannelList" reads like "Project;ChannelList". Once a key is
        /// missing, the node stays null and the remaining segments are skipped, so the result is
        /// null instead of an exception. Indexing a JArray by string throws in Json.NET, so the
        /// path must pass through objects only.
        /// </summary>
        private JToken GetJTokenByPathNoJArray(JToken curCommsConfig, string path)
        {
            string[] nodeNames = path.Split(';');
            JToken curNode = curCommsConfig;
            foreach(string node in nodeNames)
            {
                if (!string.IsNullOrEmpty(node.Trim()))
                {
                    if(curNode != null)
                        curNode = curNode[node.Trim()];
                }
            }
            return curNode;
        }

        //only works if user hasn't messed with comms settings
        private JArray GetJArrayOfDevices(JObject curCommsConfig)
        {
            // Expects a single Channel object under ChannelList, as the templates build it. If
            // Channel is an array the walk throws, and if DeviceList is missing or not an array
            // the result is null. Callers then fail inside their catch blocks.
            string pathName = "Project;ChannelList;Channel;DeviceList";
            return GetJTokenByPathNoJArray(curCommsConfig, pathName) as JArray;
        }

        /// <summary>
        /// Has no try block of its own. A null setting or a device without a name throws to the
        /// caller, here AddController's catch.
        /// </summary>
        private List<string> GetAllControllers()
        {
            JObject curCommsJObject = JObject.Parse(GetCurrentProtocolString());
            // Names come back in array order, with duplicates kept.
            return GetJArrayOfDevices(curCommsJObject).Select(t => t["Device"]["Name"].ToString()).ToList();
        }

        #endregion

        #region Template strings

        /// <summary>
        /// Each template is a compact JSON document. It holds top-level driver metadata, a driver
        /// key for GetProtocolFromRuntime to match, and Project.ChannelList.Channel with a
        /// DeviceList array of one device named PLC-1. This serial DF1 template ships with ID "1",
        /// so its device has an address from the start.
        /// </summary>
        private static string GetDefaultTemplateDf1()
        {
            return  "{\"CHMIDriverName\":\"DF1\",\"CHMIConnection\":\"Serial\"," +
                "\"CHMIDefaultDevice\":" +
                "\"PLC-1\",\"CHMIPort\":\"COM 1\",\"CHMIDLL\":\"df1_ce.dll\"," +
                "\"KepwareDriverKey\":\"df1\",\"Project\":{\"Title\":\"Untitled\",\"Comments\":" +
                "\"\",\"ChannelList\":{\"Channel\":{\"Name\":\"Channel1\",\"Driver\":\"DF1\"," +
                "\"CHMIDriverKey\":{\"noini\":\"true\",\"value\":\"df1\"},\"CHMIConnection\":" +
                "{\"noini\":\"true\",\"value\":\"Serial\"},\"Serial\":{\"Port\":\"COM 1\"," +
                "\"Baud\":\"19200\",\"DataBits\":\"8\",\"Parity\":\"None\",\"StopBits\":" +
                "\"1\",\"FlowControl\":\"None\",\"ReportCommErrors\":\"true\"}," +
                "\"WriteOptimizations\":{\"Method\":\"Write last value only\",\"WritesToRead\":\"10\"}," +
                "\"Diagnostics\":{\"Enabled\":\"false\"},\"CustomChannelProperties\":{\"LinkSettings\":" +
                "{\"StationNumber\":\"2\",\"Protocol\":{\"xs-choice\":{\"noini\":\"true\",\"value\":" +
                "\"FullDuplex\"},\"FullDuplex\":{\"OnlyAcceptResponsesForStationNum\":\"false\"}}}}," +
                "\"DeviceList\":[{\"Device\":{\"Name\":\"PLC-1\",\"ModelInfo\":{\"Model\":" +
                "\"Micrologix\"},\"ID\":\"1\",\"Timing\":{\"ResponseTimeoutMilliseconds\":\"1000\"," +
                "\"FailAfter\":\"3\"},\"AutoDemotion\":{\"Enabled\":\"false\",\"DemoteAfter\":\"3\"," +
                "\"DemoteForMilliseconds\":\"10000\",\"DiscardWrites\":\"false\"},\"CHMIDeviceDesc\":" +
                "{\"noini\":\"true\",\"value\":\"\"},\"CustomDeviceProperties\":{\"ProtocolSettings\":" +
                "{\"ErrorCheckingMethod\":\"false\",\"SwapPLC5FloatWords\":\"false\"," +
                "\"IsRequestSizeLarge\":\"false\",\"SupportSLCNFileFloats\":\"false\"}," +
                "\"SupportsFunctionFiles\":\"false\"}}}]}}}}";
        }

        /// <summary>
        /// The port and baud settings sit under CustomChannelProperties rather than a Serial block,
        /// and the single device starts with an empty ID, which AddController does not check for
        /// serial protocols.
        /// </summary>
        private static string GetDefaultTemplateDH485()
        {
            return  "{\"CHMIDriverName\":\"DH485\",\"CHMIConnection\":\"Serial\",\"CHMINameAnsi\":" +
                "\"true\",\"CHMIDefaultDevice\":\"PLC-1\",\"CHMIPort\":\"DHX2\",\"CHMIDLL\":" +
                "\"allenbradley_dh485_ce.dll\",\"KepwareDriverKey\":\"allenbradley_dh485\"," +
                "\"Project\":{\"Title\":\"Untitled\",\"Comments\":\"\",\"ChannelList\":" +
                "{\"Channel\":{\"Name\":\"Channel1\",\"Driver\":\"Allen-Bradley DH485\"," +
                "\"CHMIDriverKey\":{\"noini\":\"true\",\"value\":\"allenbradley_dh485\"}," +
                "\"WriteOptimizations\":{\"Method\":\"Write last value only\"," +
                "\"WritesToRead\":\"10\"},\"Diagnostics\":{\"Enabled\":\"false\"}," +
                "\"CustomChannelProperties\":{\"PortName\":\"DHX2\",\"MaxNode\":\"31\"," +
                "\"StationAddress\":\"2\",\"BaudRate\":\"19200\"},\"DeviceList\":[{\"Device\":" +
                "{\"Name\":\"PLC-1\",\"ModelInfo\":{\"Model\":\"SLC 500 Modular I/O\"}," +
                "\"ID\":\"\",\"Timing\":{\"ResponseTimeoutMilliseconds\":\"1000\",\"FailAfter\":" +
                "\"3\"},\"AutoDemotion\":{\"Enabled\":\"false\",\"DemoteAfter\":\"3\"," +
                "\"DemoteForMilliseconds\":\"10000\",\"DiscardWrites\":\"false\"}," +
                "\"CHMIDeviceDesc\":{\"noini\":\"true\",\"value\":\"\"},\"CustomDeviceProperties\":" +
                "{\"RequestSize\":\"236\",\"SLCModuleList\":\"\"}}}]}}}}";
        }

        /// <summary>
        /// Its driver key is exactly "modbus", the one value GetProtocolFromRuntime tests by
        /// equality. The device carries Settings, BlockSizes, Framing and ErrorHandling blocks
        /// under CustomDeviceProperties.
        /// </summary>
        private static string GetDefaultTemplateModbus()
        {
            return  "{\"CHMIDriverName\":\"Modbus\",\"CHMIConnection\":\"Serial\"," +
                "\"CHMINameAnsi\":\"true\",\"CHMIDefaultDevice\":\"PLC-1\"," +
                "\"CHMIPort\":\"COM 1\",\"CHMIDLL\":\"modbus_ce.dll\",\"KepwareDriverKey\":" +
                "\"modbus\",\"Project\":{\"Title\":\"Untitled\",\"Comments\":" +
                "\"\",\"ChannelList\":{\"Channel\":{\"Name\":\"Channel1\"," +
                "\"Driver\":\"Modbus Serial\",\"CHMIDriverKey\":{\"noini\":\"true\",\"value\":" +
                "\"modbus\"},\"CHMIConnection\":{\"noini\":\"true\",\"value\":" +
                "\"Serial\"},\"Serial\":{\"Port\":\"COM 1\",\"Baud\":\"19200\",\"DataBits\":\"8\"," +
                "\"Parity\":\"None\",\"StopBits\":\"1\",\"FlowControl\":\"None\"," +
                "\"ReportCommErrors\":\"true\"},\"WriteOptimizations\":{\"Method\":" +
                "\"Write last value only\",\"WritesToRead\":\"10\"},\"Diagnostics\":" +
                "{\"Enabled\":\"false\"},\"DeviceList\":[{\"Device\":{\"Name\":" +
                "\"PLC-1\",\"ModelInfo\":{\"Model\":\"Modbus\"},\"ID\":\"\"," +
                "\"Timing\":{\"ResponseTimeoutMilliseconds\":\"1000\",\"FailAfter\":" +
                "\"3\",\"InterRequestDelayMilliseconds\":\"0\"},\"AutoDemotion\":" +
                "{\"Enabled\":\"false\",\"DemoteAfter\":\"3\",\"DemoteForMilliseconds\":" +
                "\"10000\",\"DiscardWrites\":\"false\"},\"CHMIDeviceDesc\":" +
                "{\"noini\":\"true\",\"value\":\"\"},\"CustomDeviceProperties\":" +
                "{\"Settings\":{\"ZeroBasedAddressing\":\"true\"," +
                "\"ZeroBasedBitAddressingRegisters\":\"true\"," +
                "\"HoldingRegisterBitMaskWrites\":\"false\"," +
                "\"ModbusFunction06SingleRegisterWrites\":\"true\"," +
                "\"ModbusFunction05SingleCoilWrites\":\"true\"," +
                "\"DefaultModbusByteOrder\":" +
                "\"true\",\"FirstWordLow32BitDataTypes\":\"true\"," +
                "\"FirstDWordLow64BitDataTypes\":\"true\"," +
                "\"ModiconBitOrdering\":" +
                "\"false\"},\"BlockSizes\":{\"Output\":\"32\",\"Input\":\"32\"," +
                "\"Internal\":\"32\",\"Holding\":\"32\"},\"Framing\":{\"UseTcpFraming\":" +
                "\"false\"},\"ErrorHandling\":{\"DeactivateOnIllegalAddressException\":\"false\"}}}}]}}}}";
        }

        /// <summary>
        /// Same layout as the serial Modbus template, but keyed "modbus_ascii" and without the
        /// Framing and ErrorHandling blocks or an inter-request delay.
        /// </summary>
        private static string GetDefaultTemplateModbusASCII()
        {
            return  "{\"CHMIDriverName\":\"Modbus Ascii\",\"CHMIConnection\":\"Serial\"," +
                "\"CHMINameAnsi\":\"true\",\"CHMIDefaultDevice\":\"PLC-1\",\"CHMIPort\":" +
                "\"COM 1\",\"CHMIDLL\":\"modbus_ascii_ce.dll\",\"KepwareDriverKey\":" +
                "\"modbus_ascii\",\"Project\":{\"Title\":\"Untitled\",\"Comments\":" +
                "\"\",\"ChannelList\":{\"Channel\":{\"Name\":\"Channel1\",\"Driver\":" +
                "\"Modbus Ascii Serial\",\"CHMIDriverKey\":{\"noini\":\"true\",\"value\":" +
                "\"modbus_ascii\"},\"CHMIConnection\":{\"noini\":\"true\",\"value\":" +
                "\"Serial\"},\"Serial\":{\"Port\":\"COM 1\",\"Baud\":\"19200\",\"DataBits\":" +
                "\"8\",\"Parity\":\"None\",\"StopBits\":\"1\",\"FlowControl\":\"None\"," +
                "\"ReportCommErrors\":\"true\"},\"WriteOptimizations\":{\"Method\":" +
                "\"Write last value only\",\"WritesToRead\":\"10\"},\"Diagnostics\":" +
                "{\"Enabled\":\"false\"},\"DeviceList\":[{\"Device\":{\"Name\":\"PLC-1\"," +
                "\"ModelInfo\":{\"Model\":\"Modbus Ascii\"},\"ID\":\"\",\"Timing\":" +
                "{\"ResponseTimeoutMilliseconds\":\"1000\",\"FailAfter\":\"3\"}," +
                "\"AutoDemotion\":{\"Enabled\":\"false\",\"DemoteAfter\":\"3\"," +
                "\"DemoteForMilliseconds\":\"10000\",\"DiscardWrites\":\"false\"}," +
                "\"CHMIDeviceDesc\":{\"noini\":\"true\",\"value\":\"\"},\"CustomDeviceProperties\":" +
                "{\"Settings\":{\"ZeroBasedAddressing\":\"true\",\"ZeroBasedBitAddressingRegisters\":" +
                "\"true\",\"HoldingRegisterBitMaskWrites\":\"false\",\"ModbusFunction06SingleRegisterWrites\":" +
                "\"true\",\"ModbusFunction05SingleCoilWrites\":\"true\",\"DefaultModbusByteOrder\":" +
                "\"true\",\"FirstWordLow32BitDataTypes\":\"true\",\"FirstDWordLow64BitDataTypes\":" +
                "\"true\",\"ModiconBitOrdering\":\"false\"},\"BlockSizes\":{\"Output\":\"32\"," +
                "\"Input\":\"32\",\"Internal\":\"32\",\"Holding\":\"32\"}}}}]}}}}";
        }

        /// <summary>
        /// The device has no Timing or AutoDemotion block, so paths such as
        /// "Device_Timing_FailAfter" fail for this protocol. Timeouts live in the channel's Timeout
        /// block instead.
        /// </summary>
        private static string GetDefaultTemplateModbusUNSOLICITED()
        {
            return  "{\"CHMIDriverName\":\"Modbus Unsolicited\",\"CHMIConnection\":\"Serial\"," +
                "\"CHMINameAnsi\":\"true\",\"CHMIDefaultDevice\":\"PLC-1\",\"CHMIPort\":" +
                "\"COM 1\",\"CHMIDLL\":\"modbus_unsolicited_ce.dll\",\"KepwareDriverKey\":" +
                "\"modbus_unsolicited\",\"Project\":{\"Title\":\"Untitled\",\"Comments\":" +
                "\"\",\"ChannelList\":{\"Channel\":{\"Name\":\"Channel1\",\"Driver\":" +
                "\"Modbus Unsolicited Serial\",\"CHMIDriverKey\":{\"noini\":\"true\",\"value\":" +
                "\"modbus_unsolicited\"},\"CHMIConnection\":{\"noini\":\"true\",\"value\":" +
                "\"Serial\"},\"Serial\":{\"Port\":\"COM 1\",\"Baud\":\"19200\",\"DataBits\":\"8\"," +
                "\"Parity\":\"None\",\"StopBits\":\"1\",\"FlowControl\":\"None\",\"ReportCommErrors\":" +
                "\"true\"},\"WriteOptimizations\":{\"Method\":\"Write last value only\",\"WritesToRead\":\"10\"}," +
                "\"Diagnostics\":{\"Enabled\":\"false\"},\"CustomChannelProperties\":{\"Timeout\":" +
                "{\"CommunicationsTimeout\":\"0\",\"RequestTimeout\":\"0\"}},\"DeviceList\":" +
                "[{\"Device\":{\"Name\":\"PLC-1\",\"ModelInfo\":{\"Model\":\"Modbus\"},\"ID\":" +
                "\"\",\"CHMIDeviceDesc\":{\"noini\":\"true\",\"value\":\"\"},\"CustomDeviceProperties\":" +
                "{\"Memory\":{\"ZeroBasedAddressing\":\"true\",\"FirstWordLow32BitDataTypes\":" +
                "\"true\",\"FirstDWordLow64BitDataTypes\":\"true\",\"AllowAddresses\":\"9999\"," +
                "\"DataBadUntilWrite\":\"false\"}}}}]}}}}";
        }

        /// <summary>
        /// An Ethernet template: the port name is empty, the channel has a network adapter block,
        /// and the device uses port "502". Its empty ID makes AddController refuse a second device
        /// until this ID is set.
        /// </summary>
        private static string GetDefaultTemplateModbusEthernet()
        {
            return  "{\"CHMIDriverName\":\"Modbus\",\"CHMIConnection\":\"Ethernet\",\"CHMINameAnsi\":" +
                "\"true\",\"CHMIDefaultDevice\":\"PLC-1\",\"CHMIPort\":\"\",\"CHMIDLL\":" +
                "\"modbus_ethernet_ce.dll\",\"KepwareDriverKey\":\"modbus_ethernet\"," +
                "\"Project\":{\"Title\":\"Untitled\",\"Comments\":\"\",\"ChannelList\":" +
                "{\"Channel\":{\"Name\":\"Channel1\",\"Driver\":\"Modbus Ethernet\",\"CHMIDriverKey\":" +
                "{\"noini\":\"true\",\"value\":\"modbus_ethernet\"},\"CHMIConnection\":{\"noini\":" +
                "\"true\",\"value\":\"Ethernet\"},\"Ethernet\":{\"NetworkAdapter\":\"Default\"}," +
                "\"WriteOptimizations\":{\"Method\":\"Write last value only\",\"WritesToRead\":\"10\"}," +
                "\"Diagnostics\":{\"Enabled\":\"false\"},\"CustomChannelProperties\":" +
                "{\"UseMultipleSockets\":\"true\"},\"DeviceList\":[{\"Device\":{\"Name\":\"PLC-1\"," +
                "\"ModelInfo\":{\"Model\":\"Modbus\"},\"ID\":\"\",\"Timing\":{\"ConnectionTimeoutSeconds\":" +
                "\"3\",\"ResponseTimeoutMilliseconds\":\"1000\",\"FailAfter\":\"3\"," +
                "\"InterRequestDelayMilliseconds\":\"0\"},\"AutoDemotion\":{\"Enabled\":\"false\"," +
                "\"DemoteAfter\":\"3\",\"DemoteForMilliseconds\":\"10000\",\"DiscardWrites\":\"false\"}," +
                "\"CHMIDeviceDesc\":{\"noini\":\"true\",\"value\":\"\"},\"CustomDeviceProperties\":" +
                "{\"Communications\":{\"Port\":\"502\",\"Protocol\":\"TCP/IP\"},\"Settings\":" +
                "{\"ZeroBasedAddressing\":\"true\",\"ZeroBasedBitAddressingRegisters\":\"true\"," +
                "\"HoldingRegisterBitMaskWrites\":\"true\",\"ModbusFunction06SingleRegisterWrites\":" +
                "\"true\",\"ModbusFunction05SingleCoilWrites\":\"true\",\"ClientPrivileges\":\"Read " +
                "Only\",\"DefaultModbusByteOrder\":\"true\",\"FirstWordLow32BitDataTypes\":\"true\"," +
                "\"FirstDWordLow64BitDataTypes\":\"true\",\"ModiconBitOrdering\":\"false\"}," +
                "\"BlockSizes\":{\"Output\":\"32\",\"Input\":\"32\",\"Internal\":\"32\",\"Holding\":" +
                "\"32\",\"PerformBlockStringRead\":\"false\"},\"Timeout\":\"0\",\"ErrorHandling\":" +
                "{\"DeactivateOnIllegalAddressException\":\"false\"}}}}]}}}}";
        }

        /// <summary>
        /// Ethernet template whose CustomChannelProperties is an empty string rather than an
        /// object. Device paths start at the device entry and never reach it; the device's
        /// connection values sit under CustomDeviceProperties.Communications.
        /// </summary>
        private static string GetDefaultTemplateABEthernet()
        {
            return  "{\"CHMIDriverName\":\"Allen-Bradley SLC/PLC\",\"CHMIConnection\":\"Ethernet\"," +
                "\"CHMINameAnsi\":\"true\",\"CHMIDefaultDevice\":\"PLC-1\",\"CHMIPort\":\"\"," +
                "\"CHMIDLL\":\"allenbradley_ethernet_ce.dll\",\"KepwareDriverKey\":" +
                "\"allenbradley_ethernet\",\"Project\":{\"Title\":\"Untitled\",\"Comments\":\"\"," +
                "\"ChannelList\":{\"Channel\":{\"Name\":\"Channel1\",\"Driver\":\"Allen-Bradley Ethernet\"," +
                "\"CHMIDriverKey\":{\"noini\":\"true\",\"value\":\"allenbradley_ethernet\"}," +
                "\"CHMIConnection\":{\"noini\":\"true\",\"value\":\"Ethernet\"},\"Ethernet\":" +
                "{\"NetworkAdapter\":\"Default\"},\"WriteOptimizations\":{\"Method\":" +
                "\"Write last value only\",\"WritesToRead\":\"10\"},\"Diagnostics\":{\"Enabled\":" +
                "\"false\"},\"CustomChannelProperties\":\"\",\"DeviceList\":[{\"Device\":{\"Name\":" +
                "\"PLC-1\",\"ModelInfo\":{\"Model\":\"SLC 5/05 Open\"},\"ID\":\"\"," +
                "\"Timing\":{\"ConnectionTimeoutSeconds\":\"3\",\"ResponseTimeoutMilliseconds\":" +
                "\"1000\",\"FailAfter\":\"3\"},\"AutoDemotion\":{\"Enabled\":\"false\"," +
                "\"DemoteAfter\":\"3\",\"DemoteForMilliseconds\":\"10000\",\"DiscardWrites\":" +
                "\"false\"},\"CHMIDeviceDesc\":{\"noini\":\"true\",\"value\":\"\"}," +
                "\"CustomDeviceProperties\":{\"SLCModuleList\":\"\",\"Communications\":{\"Port\":" +
                "\"2222\",\"Protocol\":\"TCP/IP\",\"RequestSize\":\"512\"},\"ProtocolParameters\":\"0\"}}}]}}}}";
        }

        /// <summary>
        /// Ethernet template whose device settings nest under CustomDeviceProperties.Gateway; for
        /// example, "Device_CustomDeviceProperties_Gateway_RequestSize" reads "232".
        /// </summary>
        private static string GetDefaultTemplateControlLogixEthernet()
        {
            return  "{\"CHMIDriverName\":\"Allen-Bradley MicroLogix/ENI\",\"CHMIConnection\":" +
                "\"Ethernet\",\"CHMINameAnsi\":\"true\",\"CHMIDefaultDevice\":\"PLC-1\",\"CHMIPort\":" +
                "\"\",\"CHMIDLL\":\"controllogix_ethernet_ce.dll\",\"KepwareDriverKey\":" +
                "\"controllogix_ethernet\",\"Project\":{\"Title\":\"Untitled\",\"Comments\":\"\"," +
                "\"ChannelList\":{\"Channel\":{\"Name\":\"Channel1\",\"Driver\":" +
                "\"ControlLogix Ethernet\",\"CHMIDriverKey\":{\"noini\":\"true\",\"value\":" +
                "\"controllogix_ethernet\"},\"CHMIConnection\":{\"noini\":\"true\"," +
                "\"value\":\"Ethernet\"},\"Ethernet\":{\"NetworkAdapter\":\"Default\"}," +
                "\"WriteOptimizations\":{\"Method\":\"Write last value only\",\"WritesToRead\":\"10\"}," +
                "\"Diagnostics\":{\"Enabled\":\"false\"},\"CustomChannelProperties\":\"\"," +
                "\"DeviceList\":[{\"Device\":{\"Name\":\"PLC-1\",\"ModelInfo\":{\"Model\":" +
                "\"MicroLogix 1100\"},\"ID\":\"\",\"Timing\":{\"ConnectionTimeoutSeconds\":" +
                "\"3\",\"ResponseTimeoutMilliseconds\":\"1000\",\"FailAfter\":\"3\"," +
                "\"InterRequestDelayMilliseconds\":\"0\"},\"AutoDemotion\":{\"Enabled\":\"false\"," +
                "\"DemoteAfter\":\"3\",\"DemoteForMilliseconds\":\"10000\",\"DiscardWrites\":" +
                "\"false\"},\"CHMIDeviceDesc\":{\"noini\":\"true\",\"value\":\"\"}," +
                "\"CustomDeviceProperties\":{\"Gateway\":{\"ENETPort\":\"44818\"," +
                "\"RequestSize\":\"232\",\"BlockWriteFunctionFiles\":\"false\"}}}}]}}}}";
        }

        /// <summary>
        /// Device settings sit three levels deep under CustomDeviceProperties.Logix; for example,
        /// "Device_CustomDeviceProperties_Logix_Communications_Port" reads "44818". The xs-choice
        /// key under Database has no underscore, so it can still be addressed by path.
        /// </summary>
        private static string GetDefaultTemplateCompactLogixEthernet()
        {
            return  "{\"CHMIDriverName\":\"Allen-Bradley CompactLogix\",\"CHMIConnection\":" +
                "\"Ethernet\",\"CHMINameAnsi\":\"true\",\"CHMIDefaultDevice\":\"PLC-1\",\"CHMIPort\":" +
                "\"\",\"CHMIDLL\":\"controllogix_ethernet_ce.dll\",\"KepwareDriverKey\":" +
                "\"controllogix_ethernet\",\"Project\":{\"Title\":\"Untitled\",\"Comments\":\"\"," +
                "\"ChannelList\":{\"Channel\":{\"Name\":\"Channel1\",\"Driver\":" +
                "\"ControlLogix Ethernet\",\"CHMIDriverKey\":{\"noini\":\"true\",\"value\":" +
                "\"controllogix_ethernet\"},\"CHMIConnection\":{\"noini\":\"true\"," +
                "\"value\":\"Ethernet\"},\"Ethernet\":{\"NetworkAdapter\":\"Default\"}," +
                "\"WriteOptimizations\":{\"Method\":\"Write last value only\",\"WritesToRead\":\"10\"}," +
                "\"Diagnostics\":{\"Enabled\":\"false\"},\"CustomChannelProperties\":\"\"," +
                "\"DeviceList\":[{\"Device\":{\"Name\":\"PLC-1\",\"ModelInfo\":{\"Model\":" +
                "\"CompactLogix 5300\"},\"ID\":\"\",\"Timing\":{\"ConnectionTimeoutSeconds\":" +
                "\"3\",\"ResponseTimeoutMilliseconds\":\"1000\",\"FailAfter\":\"3\"," +
                "\"InterRequestDelayMilliseconds\":\"0\"},\"AutoDemotion\":{\"Enabled\":\"false\"," +
                "\"DemoteAfter\":\"3\",\"DemoteForMilliseconds\":\"10000\",\"DiscardWrites\":" +
                "\"false\"},\"CHMIDeviceDesc\":{\"noini\":\"true\",\"value\":\"\"}," +
                "\"CustomDeviceProperties\":{\"Logix\":{\"Communications\":{\"Port\":\"44818\"," +
                "\"InactivityWatchdogSeconds\":\"32\",\"ArrayBlockSize\":\"120\"},\"Options\":" +
                "{\"DefaultDataType\":\"Float\",\"EnablePerformanceStatistics\":\"false\"," +
                "\"Protocol\":\"Physical Non-Blocking\"},\"Database\":{\"xs-choice\":" +
                "{\"noini\":\"true\",\"value\":\"ImportDevice\"},\"ImportDevice\":" +
                "{\"LimitNameLength\":\"false\",\"TagHierarchy\":\"Expanded\"," +
                "\"LimitArraySize\":\"0\"}}}}}}]}}}}";
        }

        /// <summary>
        /// The second serial template that ships with ID "1". Its baud is "38400", while the other
        /// serial templates use "19200".
        /// </summary>
        private static string GetDefaultTemplateABMicro800Serial()
        {
            return "{\"CHMIDriverName\":\"Allen-Bradley CIP\",\"CHMIConnection\":\"Serial\"," +
                "\"CHMINameAnsi\":\"true\",\"CHMIDefaultDevice\":\"PLC-1\",\"CHMIPort\":\"COM 1\"," +
                "\"CHMIDLL\":\"allenbradley_micro800_serial_ce.dll\",\"KepwareDriverKey\":\"allenbradley_micro800_serial\"," +
                "\"Project\":{\"Title\":\"Untitled\",\"Comments\":\"\",\"ChannelList\":{\"Channel\":" +
                "{\"Name\":\"Channel1\",\"Driver\":\"Allen-Bradley Micro800 Serial\",\"CHMIDriverKey\":" +
                "{\"noini\":\"true\",\"value\":\"allenbradley_micro800_serial\"},\"CHMIConnection\":" +
                "{\"noini\":\"true\",\"value\":\"Serial\"},\"Serial\":{\"Port\":\"COM 1\",\"Baud\":\"38400\"," +
                "\"DataBits\":\"8\",\"Parity\":\"None\",\"StopBits\":\"1\",\"FlowControl\":\"None\"," +
                "\"ReportCommErrors\":\"true\"},\"WriteOptimizations\":{\"Method\":\"Write last value only\"," +
                "\"WritesToRead\":\"10\"},\"Diagnostics\":{\"Enabled\":\"false\"},\"CustomChannelProperties\":" +
                "{\"LinkSettings\":{\"StationId\":\"0\",\"Protocol\":{\"xs-choice\":{\"noini\":\"true\"," +
                "\"value\":\"FullDuplex\"},\"FullDuplex\":{\"OnlyAcceptResponsesForStationId\":\"false\"}}}}," +
                "\"DeviceList\":[{\"Device\":{\"Name\":\"PLC-1\",\"ModelInfo\":{\"Model\":\"Micro800\"}," +
                "\"ID\":\"1\",\"Timing\":{\"ResponseTimeoutMilliseconds\":\"1000\",\"FailAfter\":\"3\"}," +
                "\"AutoDemotion\":{\"Enabled\":\"false\",\"DemoteAfter\":\"3\",\"DemoteForMilliseconds\":" +
                "\"10000\",\"DiscardWrites\":\"false\"},\"CHMIDeviceDesc\":{\"noini\":\"true\",\"value\":" +
                "\"\"},\"CustomDeviceProperties\":{\"Communications\":{\"ErrorDetection\":\"CRC\"," +
                "\"Path\":\"\",\"InactivityWatchdogSeconds\":\"32\"},\"Options\":{\"DefaultDataType\":" +
                "\"Float\",\"DataAccessMode\":\"Physical Non-Blocking\",\"ArrayBlockSize\":\"120\"}," +
                "\"Database\":{\"xs-choice\":{\"noini\":\"true\",\"value\":\"ImportDevice\"},\"ImportDevice\":" +
                "{\"TagHierarchy\":\"Expanded\",\"ImposeArrayElementCountLimit\":\"false\"," +
                "\"ArrayElementCountLimit\":\"2000\"}}}}}]}}}}";
        }

        /// <summary>
        /// Ethernet counterpart of the previous template. It has the same Options and Database
        /// blocks, a Communications port "44818" in place of ErrorDetection, and an empty device
        /// ID.
        /// </summary>
        private static string GetDefaultTemplateABMicro800Ethernet()
        {
            return  "{\"CHMIDriverName\":\"Allen-Bradley CIP\",\"CHMIConnection\":\"Ethernet\"," +
                "\"CHMINameAnsi\":\"true\",\"CHMIDefaultDevice\":\"PLC-1\",\"CHMIPort\":\"\"," +
                "\"CHMIDLL\":\"allenbradley_micro800_ethernet_ce.dll\",\"KepwareDriverKey\":" +
                "\"allenbradley_micro800_ethernet\",\"Project\":{\"Title\":\"Untitled\",\"Comments\":" +
                "\"\",\"ChannelList\":{\"Channel\":{\"Name\":\"Channel1\",\"Driver\":" +
                "\"Allen-Bradley Micro800 Ethernet\",\"CHMIDriverKey\":{\"noini\":\"true\",\"value\":" +
                "\"allenbradley_micro800_ethernet\"},\"CHMIConnection\":{\"noini\":\"true\",\"value\":" +
                "\"Ethernet\"},\"Ethernet\":{\"NetworkAdapter\":\"Default\"},\"WriteOptimizations\":" +
                "{\"Method\":\"Write last value only\",\"WritesToRead\":\"10\"},\"Diagnostics\":" +
                "{\"Enabled\":\"false\"},\"DeviceList\":[{\"Device\":{\"Name\":\"PLC-1\",\"ModelInfo\":" +
                "{\"Model\":\"Micro800\"},\"ID\":\"\",\"Timing\":{\"ConnectionTimeoutSeconds\":\"3\"," +
                "\"ResponseTimeoutMilliseconds\":\"1000\",\"FailAfter\":\"3\"},\"AutoDemotion\":" +
                "{\"Enabled\":\"false\",\"DemoteAfter\":\"3\",\"DemoteForMilliseconds\":\"10000\"," +
                "\"DiscardWrites\":\"false\"},\"CHMIDeviceDesc\":{\"noini\":\"true\",\"value\":\"\"}," +
                "\"CustomDeviceProperties\":{\"Communications\":{\"Port\":\"44818\",\"Path\":\"\"," +
                "\"InactivityWatchdogSeconds\":\"32\"},\"Options\":{\"DefaultDataType\":\"Float\"," +
                "\"DataAccessMode\":\"Physical Non-Blocking\",\"ArrayBlockSize\":\"120\"},\"Database\":" +
                "{\"xs-choice\":{\"noini\":\"true\",\"value\":\"ImportDevice\"},\"ImportDevice\":" +
                "{\"TagHierarchy\":\"Expanded\",\"ImposeArrayElementCountLimit\":\"false\"," +
                "\"ArrayElementCountLimit\":\"2000\"}}}}}]}}}}";
        }
        #endregion
    }
}
