using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive.Connections.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.ComMfc;
using OpenMcdf;

namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
    /// <summary>
    /// Reads the drive tool's device definition block files (.ddb, and the .dno files that add the
    /// user's values): a compound file with one storage per port ("Port_" and the decimal port
    /// number), each holding the streams below. Every stream is a run of length-prefixed UTF-16
    /// strings (BSTRs), as DnoReader reads the user streams; numbers are decimal text unless said.
    /// The layout follows this part's own readers: no file of the drive tool gives it.
    /// </summary>
    internal class DdbReader : IDisposable
    {
        private RootStorage m_root;

        /// <summary>Gets the path of the file that was opened.</summary>
        public string ConnectionPath { get; private set; }

        /// <summary>
        /// True when the file holds no storage for port 0 but one for port 255: the drive tool
        /// writes SIs and cables, which it can't detect, onto port 255.
        /// </summary>
        public bool NeedsToCorrectPort { get; private set; }

        public Result Open(string path)
        {
            ConnectionPath = path;
            if (!File.Exists(path))
            {
                return new Result("file doesn't exist", string.Empty, string.Format(CultureInfo.CurrentCulture, Resources.NotDEFile, path));
            }
            try
            {
                m_root = RootStorage.Open(new MemoryStream(File.ReadAllBytes(path), false));
            }
            catch (Exception ex)
            {
                return new Result("not a compound file: " + ex.Message, string.Empty, string.Format(CultureInfo.CurrentCulture, Resources.NotDEFile, path));
            }
            NeedsToCorrectPort = !m_root.ContainsEntry(PortStorageName(0)) && m_root.ContainsEntry(PortStorageName(255));
            return Result.GetSuccessResult();
        }

        public void Dispose()
        {
            if (m_root != null)
            {
                m_root.Dispose();
                m_root = null;
            }
        }

        protected virtual DdbPortInfo CreatePortInfo()
        {
            return new DdbPortInfo();
        }

        /// <summary>The storage of a port, or null when the file has none.</summary>
        protected Storage GetPortStorage(int port)
        {
            Storage storage;
            return m_root.TryOpenStorage(PortStorageName(port), out storage) ? storage : null;
        }

        private static string PortStorageName(int port)
        {
            return "Port_" + port.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the definition streams of a port. A port with no storage gives a failed response
        /// whose message is the unknown-device text.
        /// </summary>
        public virtual Response<DdbPortInfo> ParsePort(byte port)
        {
            try
            {
                Storage storage = GetPortStorage(port);
                if (storage == null)
                {
                    return new Response<DdbPortInfo>(new Result("storage for port doesn't exist: " + port.ToDecString(), Resources.InvalidPort_Header, Resources.UnkDevice));
                }
                DdbPortInfo info = CreatePortInfo();
                info.CurrentPort = port;
                Read(storage, "StorageVersion", r => info.PortStorageVersionInfo = new StorageVersionInfo
                {
                    StorageVersion = Int(r),
                    FileVersion = r.ReadBstr(),
                    Date = r.ReadBstr(),
                    Time = r.ReadBstr()
                });
                Read(storage, "SchemaLevel", r => info.SchemaLevelData = ReadSchemaLevel(r));
                Read(storage, "DataTableStatistics", r => info.DataTableStatistics = new Stream_DataTableStatistics(r.ReadBstr()));
                Read(storage, "BaseParameterData", r => info.BaseParameterData = ReadParameters(r));
                // The streams below are read where the file holds them.
                TryRead(storage, "FileGroupElementData", r => info.FileGroupElementData = ReadFileGroups(r));
                TryRead(storage, "DiagnosticItemTableStatistics", r => info.DiagnosticItemTableStatistics = new Stream_DataTableStatistics(r.ReadBstr()));
                TryRead(storage, "DiagnosticItemParameterData", r => info.DiagnosticItemParameterData = ReadParameters(r));
                TryRead(storage, "VirtualDataTableStatistics", r => info.VirtualDataTableStatistics = new Stream_DataTableStatistics(r.ReadBstr()));
                TryRead(storage, "VirtualBaseParameterData", r => info.VirtualBaseParameterData = ReadParameters(r));
                TryRead(storage, "VirtualFileGroupElementData", r => info.VirtualFileGroupElementData = ReadFileGroups(r));
                info.ProductCodeListData = new Stream_ProductCodeList { ProductCodeList = new List<byte>() };
                TryRead(storage, "ProductCodeList", r => info.ProductCodeListData.ProductCodeList = ReadList(r.ReadBstr(), s => byte.Parse(s, CultureInfo.InvariantCulture)));
                info.DefaultLinksData = new Stream_DefaultLinks { DefaultLinks = new Dictionary<int, int>() };
                TryRead(storage, "DefaultLinks", r =>
                {
                    // count, then "parameter;linked parameter" per link
                    for (int i = Int(r); i > 0; i--)
                    {
                        string[] link = r.ReadBstr().Split(';');
                        info.DefaultLinksData.DefaultLinks[Int(link[0])] = Int(link[1]);
                    }
                });
                info.RatingTableData = new SRatingTableData();
                TryRead(storage, "RatingTableData", r =>
                {
                    info.RatingTableData.nRatingOptionBitMask = Int(r);
                    info.RatingTableData.bRatingTableFile = r.ReadBstrAsByteArray();
                });
                info.ConfigObjectData = new Stream_ConfigObjectData();
                TryRead(storage, "ConfigObjectData", r =>
                {
                    // descriptors in hex, then the number of fixed blocks and their 66-byte records
                    info.ConfigObjectData.nDescriptor = uint.Parse(r.ReadBstr(), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                    info.ConfigObjectData.nVirtualofDualDescriptor = uint.Parse(r.ReadBstr(), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                    info.ConfigObjectData.nNumFixedBlocks = Int(r);
                    info.ConfigObjectData.bFixedConfigBlocks = r.ReadBstrAsByteArray();
                });
                TryRead(storage, "CompatibleDriversData", r =>
                {
                    // required virtual devices, count, then "port;driver;slots;quantity" per driver
                    var data = new Stream_CompatibleDriversData
                    {
                        requiredVirtualDevices = (RequiredVirtualDevices)ushort.Parse(r.ReadBstr(), CultureInfo.InvariantCulture),
                        compatibleDrivers = new SortedDictionary<int, List<SDriverInfo>>()
                    };
                    for (int i = Int(r); i > 0; i--)
                    {
                        string[] f = r.ReadBstr().Split(';');
                        List<SDriverInfo> drivers;
                        if (!data.compatibleDrivers.TryGetValue(Int(f[0]), out drivers))
                        {
                            data.compatibleDrivers[Int(f[0])] = drivers = new List<SDriverInfo>();
                        }
                        drivers.Add(new SDriverInfo(f[1], f[2], f[3]));
                    }
                    info.CompatibleDriversData = data;
                });
                TryRead(storage, "TypeSpecificSelectionLists", r =>
                {
                    // count, then "instance;descriptor;number-name,access,..." per list
                    var data = new Stream_TypeSpecificSelectionLists { selectionLists = new Dictionary<DpiIndirectTypeSpecificInstances, SSelectionList>() };
                    for (int i = Int(r); i > 0; i--)
                    {
                        string[] f = r.ReadBstr().Split(new[] { ';' }, 3);
                        data.selectionLists[(DpiIndirectTypeSpecificInstances)ushort.Parse(f[0], CultureInfo.InvariantCulture)] =
                            new SSelectionList((DpiParameterExtendedDescriptor)(int)uint.Parse(f[1], CultureInfo.InvariantCulture), f[2]);
                    }
                    info.TypeSpecificSelectionLists = data;
                });
                TryRead(storage, "ProcessDisplayData", r =>
                {
                    // scale limit, count, then one instance record per display
                    var data = new Stream_ProcessDisplayData { nScaleLimit = Int(r), nNumberOfInstances = Int(r), processDisplayInstances = new Dictionary<int, SProcessDisplayInstance>() };
                    for (int i = 0; i < data.nNumberOfInstances; i++)
                    {
                        var instance = new SProcessDisplayInstance(r.ReadBstr());
                        data.processDisplayInstances[instance.nInstanceNumber] = instance;
                    }
                    info.ProcessDisplayData = data;
                });
                info.DlxData = new SDlxData { dlxCapabilities = new byte[0], dlxHlpData = new byte[0] };
                TryRead(storage, "DeviceLogixData", r =>
                {
                    info.DlxData.dlxCapabilities = r.ReadBstrAsByteArray();
                    info.DlxData.nDlxCapabilitiesSize = info.DlxData.dlxCapabilities.Length;
                });
                TryRead(storage, "MfgData", r => info.MfgData = new Stream_MfgData { lSerialNumber = Int(r), lDateOfManufacture = Int(r) });
                return new Response<DdbPortInfo>(info, DateTime.UtcNow);
            }
            catch (Exception e)
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error(string.Format(CultureInfo.InvariantCulture, "Error parsing port data for port {0} for: {1}", port, ConnectionPath), e);
                }
                return new Response<DdbPortInfo>(e);
            }
        }

        private static Stream_SchemaLevel ReadSchemaLevel(BinaryReader r)
        {
            // definition block (hex words), family, config and customization texts, instance texts
            // (count, texts), support bits (hex), port list (comma separated, "@" for none),
            // extended support bits (hex), access levels (count, "level;text"), SI driver code,
            // auxiliary support bits (hex)
            var schema = new Stream_SchemaLevel
            {
                DeviceDefinition = new SDeviceDefinition(r.ReadBstr()),
                DeviceText = r.ReadBstr(),
                DeviceConfigText = r.ReadBstr(),
                DeviceCustomizationText = r.ReadBstr(),
                InstanceText = new List<string>()
            };
            for (int i = Int(r); i > 0; i--)
            {
                schema.InstanceText.Add(r.ReadBstr());
            }
            schema.ProductSupportBits = (DpiProductSupportOptions)uint.Parse(r.ReadBstr(), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            schema.PortList = ReadList(r.ReadBstr(), s => byte.Parse(s, CultureInfo.InvariantCulture));
            schema.ExtendedSupportBits = (DpiProductExtendedSupportOptions)uint.Parse(r.ReadBstr(), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            schema.AccessLevels = new SortedDictionary<int, string>();
            for (int i = Int(r); i > 0; i--)
            {
                string[] level = r.ReadBstr().Split(new[] { ';' }, 2);
                schema.AccessLevels[Int(level[0])] = level[1];
            }
            schema.SI_DriverCode = Int(r);
            schema.AuxSupportBits = uint.Parse(r.ReadBstr(), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return schema;
        }

        private static Stream_BaseParameterData ReadParameters(BinaryReader r)
        {
            // count, one definition record per parameter, then count and extended records
            var data = new Stream_BaseParameterData { ParameterData = new SortedDictionary<int, SParameter>() };
            for (int i = Int(r); i > 0; i--)
            {
                var parameter = new SParameter(r.ReadBstr());
                data.ParameterData[parameter.nParameterNumber] = parameter;
            }
            for (int i = Int(r); i > 0; i--)
            {
                data.SetExtendedParameterData(r.ReadBstr());
            }
            return data;
        }

        private static Stream_FileGroupElementData ReadFileGroups(BinaryReader r)
        {
            // count, then per file its record and, per group, the group record and its parameter list
            var data = new Stream_FileGroupElementData { nNumberOfFiles = Int(r), FileData = new Dictionary<int, SFileInfo>() };
            for (int i = 0; i < data.nNumberOfFiles; i++)
            {
                var file = new SFileInfo(r.ReadBstr()) { GroupData = new Dictionary<int, SGroupInfo>() };
                for (int g = 0; g < file.nNumberOfGroups; g++)
                {
                    var group = new SGroupInfo(r.ReadBstr());
                    group.SetParameterList(r.ReadBstr());
                    file.GroupData[group.nGroupNumber] = group;
                }
                data.FileData[file.nFileNumber] = file;
            }
            return data;
        }

        private static List<T> ReadList<T>(string text, Func<string, T> parse)
        {
            var list = new List<T>();
            if (text != "@")
            {
                foreach (string item in text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    list.Add(parse(item));
                }
            }
            return list;
        }

        private static int Int(BinaryReader r)
        {
            return Int(r.ReadBstr());
        }

        private static int Int(string text)
        {
            return int.Parse(text, CultureInfo.InvariantCulture);
        }

        private static void Read(Storage storage, string name, Action<BinaryReader> read)
        {
            using (Stream stream = storage.OpenStream(name, MfcStorageFlags.ReadOnly))
            {
                read(new BinaryReader(stream, Encoding.Unicode));
            }
        }

        private static void TryRead(Storage storage, string name, Action<BinaryReader> read)
        {
            if (storage.ContainsEntry(name))
            {
                Read(storage, name, read);
            }
        }
    }

    /// <summary>Opens a stream of a port storage with the storage flags the readers pass.</summary>
    internal static class DdbStorageExtensions
    {
        public static Stream OpenStream(this Storage storage, string name, MfcStorageFlags mode)
        {
            return storage.OpenStream(name);
        }
    }
}
