// Stands in for the drive database manager's schema servers: a schema instance is a numbered view
// of one port of a device, online (a stand-in drive found on the stand-in network) or offline (a
// device made from the database). Unknown instances and attributes fail as the servers do, with a
// COMException.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using DriveStandIn;
using ZenmeTro;
using Interop.RADrvParmPropertiesLib;

namespace Interop.RADrvDBMgr
{
    /// <summary>One schema instance: a port of a device.</summary>
    public sealed class SchemaInstance
    {
        public int Number;
        public StandInDrive Drive;
        public int Port;
        public bool Online;
        public string Path;
        /// <summary>The host (port 0) instance; the instance itself for a host.</summary>
        public int Host;
        /// <summary>A host's port instances by port number.</summary>
        public readonly SortedDictionary<int, int> AdapterPorts = new SortedDictionary<int, int>();
        public string UserText = "";
        public int DlxDataID;
        /// <summary>The text of the last failed call on the instance.</summary>
        public string LastError = "";
        public string DlxData = "";
    }

    /// <summary>The schema instances the servers have made, shared by every server object.</summary>
    public static class Schemas
    {
        public const int E_INVALIDARG = unchecked((int)0x80070057);
        public const int E_FAIL = unchecked((int)0x80004005);

        private static readonly Dictionary<int, SchemaInstance> instances = new Dictionary<int, SchemaInstance>();
        private static int next = 1;

        static Schemas()
        {
            // As installing the servers does: the type library's key names the file whose version
            // tells the wrapper which manager it talks to.
            try
            {
                using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"TypeLib\{60BA0950-B8AF-11D3-9495-0060B0F8E92E}\1.0\0\win32"))
                    key.SetValue("", typeof(Schemas).Assembly.Location);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Opens a device: a host instance for port 0 and one for each other port in use.</summary>
        public static SchemaInstance Open(StandInDrive drive, bool online, string path)
        {
            lock (instances)
            {
                SchemaInstance host = Add(drive, 0, online, path, 0);
                int[] ports;
                drive.GetPortsInUse(out ports);
                foreach (int port in ports)
                    if (port != 0) host.AdapterPorts[port] = Add(drive, port, online, path, host.Number).Number;
                return host;
            }
        }

        private static SchemaInstance Add(StandInDrive drive, int port, bool online, string path, int host)
        {
            SchemaInstance s = new SchemaInstance { Number = next++, Drive = drive, Port = port, Online = online, Path = path };
            s.Host = host == 0 ? s.Number : host;
            instances[s.Number] = s;
            return s;
        }

        public static bool Exists(int number)
        {
            lock (instances) return instances.ContainsKey(number);
        }

        public static SchemaInstance Get(int number)
        {
            SchemaInstance s;
            lock (instances)
                if (instances.TryGetValue(number, out s)) return s;
            throw new COMException("No schema instance " + number, E_INVALIDARG);
        }

        public static void Destroy(int number)
        {
            lock (instances) instances.Remove(number);
        }

        /// <summary>Fails the call, keeping the text as the instance's last error.</summary>
        public static void Fail(string what, SchemaInstance schema = null)
        {
            if (schema != null) schema.LastError = what;
            throw new COMException(what, E_INVALIDARG);
        }

        /// <summary>Fails the call unless the drive answered 0.</summary>
        public static void Check(int rc, string what, SchemaInstance schema = null)
        {
            if (rc != StandInDrive.NoError)
                Fail(what + (rc == StandInDrive.OutOfRange ? ": value out of range" : ": refused"), schema);
        }
    }

    public class RADriveDBManagerClass : DriveServerObject, IRADriveDBManager
    {
        static RADriveDBManagerClass() { DriveServerObjects.Register(); }

        /// <summary>The database's configurations of a family, as "code;text;" pairs.</summary>
        public void GetConfigCodeList(int nBrandCode, int nLanguageCode, int nFamilyCode, int nCustomCode, int nMajorRev, int nMinorRev, out string strList)
        {
            StringBuilder list = new StringBuilder();
            foreach (KeyValuePair<int, string> code in StandInNetwork.ConfigCodes(nFamilyCode))
                list.Append(code.Key).Append(';').Append(code.Value).Append(';');
            strList = list.ToString();
        }
    }

    /// <summary>The browse dialog of the communication setup: the stand-in has no network to
    /// show, and answers the first drive online (or a cancel when there is none).</summary>
    public class RADriveCommSetupClass : DriveServerObject, IRADriveCommSetup
    {
        static RADriveCommSetupClass() { DriveServerObjects.Register(); }

        public void GetCompletePathToTargetHWND(int hwndParent, out string strPath, out string strAuxCommData, out int nResponse)
        {
            strPath = StandInNetwork.DefaultPath ?? "";
            strAuxCommData = "";
            nResponse = strPath.Length > 0 ? 0 : Schemas.E_FAIL;
        }
    }

    public class RADriveSchemaManagerClass : DriveServerObject, RADriveSchemaManager
    {
        static RADriveSchemaManagerClass() { DriveServerObjects.Register(); }

        private const int CreateByDeviceDefinition = 1;

        public void ExternalCreateSchemaInstance(int nBrandCode, int nLanguageCode, int nFamilyCode, int nConfigCode, int nCustomCode, int nMajorRev, int nMinorRev, out int nSchemaInstance)
        {
            StandInDrive device = StandInNetwork.NewOfflineDevice(nFamilyCode, nConfigCode);
            nSchemaInstance = device == null ? -1 : Schemas.Open(device, false, "").Number;
        }

        /// <summary>Opens the drive online at a path, or (creation type 1) a new offline device
        /// from a definition that GetDeviceDefinition gave.</summary>
        public void CreateSchemaInstance(int nCreationType, string strPath, string strCatalog, int nFilter, out int nSchemaInstance, out int nResponse)
        {
            CreateSchemaInstanceV2(nCreationType, strPath, strCatalog, nFilter, 0, out nSchemaInstance, out nResponse);
        }

        public void CreateSchemaInstanceV2(int nCreationType, string strPath, string strCatalog, int nFilter, int nHostSchemaInstance, out int nSchemaInstance, out int nResponse)
        {
            StandInDrive drive = null;
            bool online = false;
            if (nCreationType == CreateByDeviceDefinition && nHostSchemaInstance == 0)
            {
                int family, config;
                if (ParseDefinition(strPath, out family, out config)) drive = StandInNetwork.NewOfflineDevice(family, config);
            }
            else if (nCreationType != CreateByDeviceDefinition)
            {
                drive = StandInNetwork.Find(strPath);
                online = true;
            }
            nResponse = drive == null ? 1 : 0;
            nSchemaInstance = drive == null ? -1 : Schemas.Open(drive, online, online ? strPath : "").Number;
        }

        public void CreateSchemaInstanceHWND(int nDeviceType, string strPath, string strAuxCommData, int nLookupType, out int nSchemaInstance, out int nResponse, int hwndParent)
        {
            StandInDrive drive = StandInNetwork.Find(strPath);
            nResponse = drive == null ? Schemas.E_FAIL : 0;
            nSchemaInstance = drive == null ? 0 : Schemas.Open(drive, true, strPath).Number;
        }

        public void IsValidSchemaInstance(int nSchemaInstance, out int nValid)
        {
            nValid = Schemas.Exists(nSchemaInstance) ? 1 : 0;
        }

        public void AddAdapterPort(int nHostSchemaInstance, int nPort, int nPortSchemaInstance, out int nAlreadyExists)
        {
            SchemaInstance host = Schemas.Get(nHostSchemaInstance);
            SchemaInstance port = Schemas.Get(nPortSchemaInstance);
            nAlreadyExists = host.AdapterPorts.ContainsKey(nPort) ? 1 : 0;
            host.AdapterPorts[nPort] = port.Number;
            port.Host = host.Number;
            port.Port = nPort;
        }

        /// <summary>"port,instance," for each port of a host.</summary>
        public void GetAdapterPortList(int nHostSchemaInstance, out string strPortList)
        {
            StringBuilder list = new StringBuilder();
            foreach (KeyValuePair<int, int> port in Schemas.Get(nHostSchemaInstance).AdapterPorts)
                list.Append(port.Key).Append(',').Append(port.Value).Append(',');
            strPortList = list.ToString();
        }

        public void GetPath(int nSchemaInstance, int nPathType, out string strPath)
        {
            SchemaInstance s = Schemas.Get(nSchemaInstance);
            strPath = nPathType == (int)eSchemaInstancePathType.eOnlineSchemaPath ? s.Path : "";
        }

        public void GetDeviceAttribute(int nSchemaInstance, int nAttribute, out int nValue)
        {
            SchemaInstance s = Schemas.Get(nSchemaInstance);
            StandInDrive d = s.Drive;
            int minor;
            string text;
            switch (nAttribute)
            {
                case 1: d.GetFamilyCode(s.Port, out nValue); break;
                case 3: d.GetConfigCode(s.Port, out nValue); break;
                case 4: d.GetBrandCode(s.Port, out nValue); break;
                case 5: d.GetCustomCode(s.Port, out nValue); break;
                case 6: nValue = 0; break;                                   // custom revision
                case 9: nValue = 1; break;                                   // product series A
                case 11: d.GetProductRev(s.Port, out nValue, out minor, out text); break;
                case 12: d.GetProductRev(s.Port, out minor, out nValue, out text); break;
                case 19: nValue = 0; break;                                  // protocol: DPI
                case 202: nValue = s.Port == 0 ? d.ConnectedPort : -1; break; // current node connection port
                case 506: nValue = 1; break;                                 // real objects only
                case 507: nValue = 0; break;                                 // rating code
                case (int)ePF7COMAttributes.kHostSchemaInstance: nValue = s.Host; break;
                case (int)ePF7COMAttributes.kPortNumber: nValue = s.Port; break;
                default: nValue = 0; Schemas.Fail("Device attribute " + nAttribute + " not supported"); break;
            }
        }

        public void GetDeviceAttributeFlag(int nSchemaInstance, int nFlag, out int nValue)
        {
            SchemaInstance s = Schemas.Get(nSchemaInstance);
            switch (nFlag)
            {
                case (int)eAttributeFlags.kIsPort: nValue = s.Port == 0 ? 1 : 0; break;
                case (int)eAttributeFlags.kSpecialDevice: nValue = s.Online ? 1 : 0; break;
                case (int)DeviceAttributeTypes.RAPTDeviceTextSupported: nValue = 1; break;
                case 28: nValue = s.Port == 0 ? 0 : 1; break;                // the device on a port is a peripheral
                case 106: nValue = 1; break;                                 // has real objects
                default: nValue = 0; break;                                  // every other capability: no
            }
        }

        public void GetDeviceTextAttribute(int nSchemaInstance, int nAttribute, out string strText)
        {
            SchemaInstance s = Schemas.Get(nSchemaInstance);
            StandInDrive d = s.Drive;
            int vendor, family, config, major, minor;
            bool current;
            string familyText, configText;
            d.GetPortDeviceInfo(s.Port, out vendor, out family, out config, out current, out familyText, out configText);
            switch (nAttribute)
            {
                case 3: strText = familyText; break;
                case 4: strText = configText ?? ""; break;
                case 6: d.GetProductRev(s.Port, out major, out minor, out strText); break;
                case 16:
                    int status, feedback;
                    d.GetLogicStatusAndFeedBack(out status, out feedback);
                    strText = (status & 1) != 0 ? "Running" : "Stopped";
                    break;
                case 31: strText = s.Port == 0 ? d.ConfigurationText : ""; break;
                case (int)DeviceTextAttributeTypes.HMIDeviceText: strText = s.UserText; break;
                default: strText = null; Schemas.Fail("Text attribute " + nAttribute + " not supported"); break;
            }
        }

        public void SetDeviceTextAttribute(int nSchemaInstance, int nAttribute, string strText)
        {
            SchemaInstance s = Schemas.Get(nSchemaInstance);
            if (nAttribute != (int)DeviceTextAttributeTypes.HMIDeviceText) Schemas.Fail("Text attribute " + nAttribute + " is read only");
            s.UserText = strText ?? "";
        }

        /// <summary>2: last parameter; 13 and 21: last virtual parameter and diagnostic item, of
        /// which the stand-in drives have none.</summary>
        public void GetDataTableStatistics(int nSchemaInstance, int nStatistic, out int nValue)
        {
            SchemaInstance s = Schemas.Get(nSchemaInstance);
            nValue = 0;
            if (nStatistic == 2)
            {
                List<int> numbers = StandInNetwork.ParameterNumbers(s.Drive, s.Port);
                nValue = numbers.Count > 0 ? numbers[numbers.Count - 1] : 0;
            }
            else if (nStatistic != 13 && nStatistic != 21)
                Schemas.Fail("Statistic " + nStatistic + " not supported");
        }

        /// <summary>3015: the configuration object; 3051 and 3052: the automatic device
        /// configuration messages of the real and virtual port.</summary>
        public void GetGenericData(int nSchemaInstance, int nDataType, out string strData, out int nData1, out int nData2)
        {
            SchemaInstance s = Schemas.Get(nSchemaInstance);
            nData1 = nData2 = 0;
            switch (nDataType)
            {
                case 3015: strData = ConfigObject(s); break;
                case (int)MethodTypes.TextOrSpecialData: strData = s.LastError; break;
                case 3051: strData = AdcData(s); break;
                case 3052: strData = ""; break;
                default: strData = null; Schemas.Fail("Generic data " + nDataType + " not supported"); break;
            }
        }

        public void SetGenericData(int nSchemaInstance, int nDataType, string strData, int nData, out int nResponse)
        {
            SchemaInstance s = Schemas.Get(nSchemaInstance);
            nResponse = 0;
            if (nDataType == (int)Constants.GenericDataArgType.GenericDataArgType_destroyCOMSchemaInstance)
            {
                foreach (int port in s.AdapterPorts.Values) Schemas.Destroy(port);
                Schemas.Destroy(nSchemaInstance);
            }
            else if (nDataType == 3012)
            {
                int family, config, ownFamily, ownConfig;
                s.Drive.GetFamilyCode(s.Port, out ownFamily);
                s.Drive.GetConfigCode(s.Port, out ownConfig);
                if (!ParseDefinition(strData, out family, out config) || family != ownFamily) nResponse = 2;
                else if (config != ownConfig) nResponse = 1;
                else nResponse = ApplyConfigObject(s, strData);
            }
            else
                Schemas.Fail("Generic data " + nDataType + " not supported");
        }

        public void GetDeviceDefinition(int nSchemaInstance, out string strDefinition)
        {
            strDefinition = Definition(Schemas.Get(nSchemaInstance));
        }

        public void GetDeviceDLXHLPData(int nSchemaInstance, out int nDataID, out string strData)
        {
            SchemaInstance s = Schemas.Get(nSchemaInstance);
            nDataID = s.DlxDataID;
            strData = s.DlxData;
        }

        public void SetDeviceDLXHLPData(int nSchemaInstance, int nDataID, string strData)
        {
            SchemaInstance s = Schemas.Get(nSchemaInstance);
            s.DlxDataID = nDataID;
            s.DlxData = strData ?? "";
        }

        /// <summary>The device's automatic configuration: a parameter-value write (class 3,
        /// attribute 9) for each parameter of the port that differs from its default, packed as
        /// class, instance (2 bytes), attribute, count, data, two bytes to a character.</summary>
        private static string AdcData(SchemaInstance s)
        {
            List<byte> bytes = new List<byte>();
            foreach (int number in StandInNetwork.ParameterNumbers(s.Drive, s.Port))
            {
                StandInParameter p = StandInNetwork.Parameter(s.Drive, s.Port, number);
                if (p.Value == p.Default) continue;
                bytes.Add(3);
                bytes.AddRange(BitConverter.GetBytes((ushort)number));
                bytes.Add(9);
                bytes.Add(4);
                bytes.AddRange(BitConverter.GetBytes(p.Value));
            }
            if (bytes.Count % 2 != 0) bytes.Add(0);
            char[] text = new char[bytes.Count / 2];
            for (int i = 0; i < text.Length; i++) text[i] = (char)(bytes[2 * i] | (bytes[2 * i + 1] << 8));
            return new string(text);
        }

        /// <summary>The device's configuration object: its definition and the values of the
        /// port's parameters, as "number=value;" pairs.</summary>
        private static string ConfigObject(SchemaInstance s)
        {
            StringBuilder values = new StringBuilder();
            foreach (int number in StandInNetwork.ParameterNumbers(s.Drive, s.Port))
                values.Append(number).Append('=').Append(StandInNetwork.Parameter(s.Drive, s.Port, number).Value).Append(';');
            return Definition(s).Replace("/>", " Values=\"" + values + "\"/>");
        }

        /// <summary>Stores a configuration object's values in the device: 0, or 1 (data mismatch)
        /// when one of them is not a parameter of the port or lies outside its limits.</summary>
        private static int ApplyConfigObject(SchemaInstance s, string configObject)
        {
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(configObject, "Values=\"([^\"]*)\"");
            int response = 0;
            foreach (string pair in m.Groups[1].Value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] nv = pair.Split('=');
                int number, value;
                if (nv.Length != 2 || !int.TryParse(nv[0], out number) || !int.TryParse(nv[1], out value)
                    || StandInNetwork.Parameter(s.Drive, s.Port, number) == null
                    || s.Drive.SetParameterValue(s.Port, number, value) != StandInDrive.NoError)
                    response = 1;
            }
            return response;
        }

        private static string Definition(SchemaInstance s)
        {
            int family, config;
            s.Drive.GetFamilyCode(s.Port, out family);
            s.Drive.GetConfigCode(s.Port, out config);
            return string.Format(CultureInfo.InvariantCulture, "<Device Family=\"{0}\" Config=\"{1}\"/>", family, config);
        }

        private static bool ParseDefinition(string definition, out int family, out int config)
        {
            family = config = 0;
            if (string.IsNullOrEmpty(definition)) return false;
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(definition, "Family=\"(\\d+)\" Config=\"(\\d+)\"");
            return m.Success && int.TryParse(m.Groups[1].Value, out family) && int.TryParse(m.Groups[2].Value, out config);
        }
    }
}
