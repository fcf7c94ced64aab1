/*
 * Builds per-port identity maps of a drive configuration from a DdbReader and pushes parsed port
 * data into the DSI or DPI definition and language stores. The Initialize methods collect ids for
 * the real ports. On the DPI side they also pair active virtual ports with an identity built from
 * a host id. The Create methods then parse each listed port through the reader and update the
 * adapters. GetDatabasePaths turns an id and a language into .ddb paths under root folders read
 * once from the current user's registry.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Connections.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
    internal static class DriveToolsDatabaseHelper
    {
        /// <summary>
        /// Root folders for database lookup, set by RootPaths on first use and reused afterwards.
        /// </summary>
        static List<String> s_rootPaths;

        /// <summary>
        /// Maps each real port number to its DSI id. The first failing reader call ends the method
        /// with that failure and no partial map, and a port number listed twice would make
        /// Dictionary.Add throw. Each id is also looked up in the default ObjectCatalog as it is
        /// added.
        /// </summary>
        internal static Response<Dictionary<byte, DraroVioId>> InitializeDsiPortsFromReader(DdbReader reader)
        {
            Dictionary<byte, DraroVioId> ports = new Dictionary<byte, DraroVioId>();
            Response<List<byte>> realPortResponse = reader.GetRealPorts();
            if (!realPortResponse.Result.IsSuccess())
            {
                return new Response<Dictionary<byte, DraroVioId>>(realPortResponse);
            }
            foreach (byte portnr in realPortResponse.Data)
            {
                Response<DsiId> dsiPortResponse = reader.GetDsiId(portnr);
                if (!dsiPortResponse.Result.IsSuccess())
                {
                    return new Response<Dictionary<byte, DraroVioId>>(dsiPortResponse);
                }
                ports.Add(portnr, dsiPortResponse.Data);
                ObjectCatalog.Default.GetModuleData(dsiPortResponse.Data);
            }
            return new Response<Dictionary<byte, DraroVioId>>(ports, DateTime.UtcNow);
        }

        /// <summary>
        /// Ports whose parse fails are skipped without reporting, so the remaining ports still
        /// update; for each parsed port the definition is updated before the language.
        /// </summary>
        internal static void CreateDsiDatabases(DdbReader reader, Dictionary<byte, DraroVioId> ports)
        {
            foreach (KeyValuePair<byte, DraroVioId> port in ports)
            {
                Response<DdbPortInfo> ddbPortInfoResponse = reader.ParsePort(port.Key);
                if (!ddbPortInfoResponse.Result.IsSuccess())
                {
                    continue;
                }
                DdbDefinitionDsiAdapter.UpdateDefinitionFromDdb(ddbPortInfoResponse.Data);
                DdbLanguageDsiAdapter.UpdateLanguageFromDdb(ddbPortInfoResponse.Data);
            }
        }
        /// <summary>
        /// Same as CreateDsiDatabases, except that each adapter also receives the port's DPI id
        /// pair.
        /// </summary>
        internal static void CreateDpiDatabases(DdbReader reader, Dictionary<byte, Tuple<DpiId, DpiSiId>> ports)
        {
            foreach (KeyValuePair<byte, Tuple<DpiId, DpiSiId>> port in ports)
            {
                Response<DdbPortInfo> ddbPortInfoResponse = reader.ParsePort(port.Key);
                if (!ddbPortInfoResponse.Result.IsSuccess())
                {
                    continue;
                }
                DdbDefinitionDpiAdapter.UpdateDefinitionFromDdb(ddbPortInfoResponse.Data, port.Value);
                DdbLanguageDpiAdapter.UpdateLanguageFromDdb(ddbPortInfoResponse.Data, port.Value);
            }
        }

        /// <summary>
        /// Works in two passes over one dictionary. Real ports first get their DPI id in Item1,
        /// with Item2 null. The host id is then resolved, which can need those entries. Each active
        /// virtual port then gets, in Item2, a DpiSiId built from its virtual DPI id and that host
        /// id. A virtual port with no real entry gets Item1 null. Any failing reader call returns
        /// that failure.
        /// </summary>
        internal static Response<Dictionary<byte, Tuple<DpiId, DpiSiId>>> InitializeDpiPortsFromReader(DdbReader reader)
        {
            Dictionary<byte, Tuple<DpiId, DpiSiId>> ports = new Dictionary<byte, Tuple<DpiId, DpiSiId>>();
            Response<List<byte>> realPortResponse = reader.GetRealPorts();
            if (!realPortResponse.Result.IsSuccess())
            {
                return new Response<Dictionary<byte, Tuple<DpiId, DpiSiId>>>(realPortResponse);
            }
            foreach (byte portnr in realPortResponse.Data)
            {
                Response<DpiId> dpiPortResponse = reader.GetDpiId(portnr, false);
                if (!dpiPortResponse.Result.IsSuccess())
                {
                    return new Response<Dictionary<byte, Tuple<DpiId, DpiSiId>>>(dpiPortResponse);
                }
                ports.Add(portnr,
                          new Tuple<DpiId, DpiSiId>(dpiPortResponse.Data,
                                                    null));
                ObjectCatalog.Default.GetModuleData(dpiPortResponse.Data);
            }
            DpiId hostId = GetHostId(reader, ports);
            realPortResponse = GetActiveVirtualPorts(reader);
            if (!realPortResponse.Result.IsSuccess())
            {
                return new Response<Dictionary<byte, Tuple<DpiId, DpiSiId>>>(realPortResponse);
            }
            foreach (byte portnr in realPortResponse.Data)
            {
                Response<DpiId> dpiPortResponse = reader.GetDpiId(portnr, true);
                if (!dpiPortResponse.Result.IsSuccess())
                {
                    return new Response<Dictionary<byte, Tuple<DpiId, DpiSiId>>>(dpiPortResponse);
                }
                DpiSiId siId = new DpiSiId(dpiPortResponse.Data, hostId);
                Tuple<DpiId, DpiSiId> port;
                // Tuples are immutable, so the entry is rebuilt and stored back rather than
                // changed in place.
                if (ports.TryGetValue(portnr, out port))
                {
                    port = new Tuple<DpiId, DpiSiId>(port.Item1,
                                                     siId);
                }
                else
                {
                    port = new Tuple<DpiId, DpiSiId>(null,
                                                     siId);
                }
                ports[portnr] = port;
                ObjectCatalog.Default.GetModuleData(dpiPortResponse.Data);
            }
            return new Response<Dictionary<byte, Tuple<DpiId, DpiSiId>>>(ports, DateTime.UtcNow);
        }

        /// <summary>
        /// Tries three sources in order: the id parsed from the connection path, then Item1 of the
        /// entry at the reader's corrected port 0, then DpiId.EmptyABId when no ports were
        /// collected.
        /// </summary>
        private static DpiId GetHostId(DdbReader reader, Dictionary<byte, Tuple<DpiId, DpiSiId>> ports)
        {
            Response<DpiId> hostIdResponse = ParseHostIdFromConnectionPath(reader);
            if (hostIdResponse.Result.IsSuccess())
            {
                return hostIdResponse.Data;
            }
            if (ports.Count > 0)
            {
                return ports[reader.GetCorrectedPort(0)].Item1;
            }
            return DpiId.EmptyABId;
        }

        /// <summary>
        /// Parses a host id from the last "H_" in the connection path. The 18 characters after it
        /// are read as a 4-digit hex id, a 4-digit hex config, 3-digit decimal major and minor
        /// versions and a 4-digit hex part number. For "H_0012000300400500AB" this gives id 0x12,
        /// config 3, version 4.5 and part number 0xAB. The brand code comes from the DPI id of the
        /// corrected port 0.
        /// </summary>
        private static Response<DpiId> ParseHostIdFromConnectionPath(DdbReader reader)
        {
            int hostIdIndex = reader.ConnectionPath.LastIndexOf("H_", StringComparison.Ordinal);
            string path = reader.ConnectionPath;
            // A tail shorter than the two marker characters plus 18 field characters gives a
            // failed response, but characters that do not parse make Parse throw.
            if ((hostIdIndex < 0) || (path.Length < (hostIdIndex + 20)))
            {
                return new Response<DpiId>(new Result("Unable to parse host information",
                                                      Resources.IllegalConfiguration_Header,
                                                      Resources.NoHost_Message));
            }
            UInt16 id = UInt16.Parse(path.Substring(hostIdIndex + 2, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            UInt16 config = UInt16.Parse(path.Substring(hostIdIndex + 6, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            UInt16 major = UInt16.Parse(path.Substring(hostIdIndex + 10, 3), CultureInfo.InvariantCulture);
            UInt16 minor = UInt16.Parse(path.Substring(hostIdIndex + 13, 3), CultureInfo.InvariantCulture);
            UInt16 partno = UInt16.Parse(path.Substring(hostIdIndex + 16, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            Version version = new Version(major, minor);
            Version compatibility = Math2.Version0;

            Response<DpiId> dpiPortResponse = reader.GetDpiId(reader.GetCorrectedPort(0), false);
            if (!dpiPortResponse.Result.IsSuccess())
            {
                return new Response<DpiId>(new Result("Unable to parse brand code information",
                                                      Resources.IllegalConfiguration_Header,
                                                      Resources.NoHost_Message));
            }
            // Id and part number are cast to byte, keeping only their low eight bits, so a parsed
            // id of 0x1234 becomes 0x34.
            return new Response<DpiId>(new DpiId(version, dpiPortResponse.Data.BrandCode, (byte)id, (byte)partno, config, compatibility), DateTime.UtcNow);
        }

        /// <summary>
        /// Returns the ports in the host port's PortList whose schema has the virtual base data
        /// link flag. Every listed port is parsed through the reader. The first failure sets Result
        /// and returns, with Data left null if the host port failed, or otherwise holding the ports
        /// found so far.
        /// </summary>
        private static Response<List<byte>> GetActiveVirtualPorts(DdbReader reader)
        {
            Response<List<byte>> vPortsAvailableResponse = new Response<List<byte>>();
            byte hostPort = reader.GetCorrectedPort(0);
            Response<DdbPortInfo> hostDdbPortResponse = reader.ParsePort(hostPort);
            if (!hostDdbPortResponse.Result.IsSuccess())
            {
                vPortsAvailableResponse.Result = hostDdbPortResponse.Result;
                return vPortsAvailableResponse;
            }
            vPortsAvailableResponse.Data = new List<byte>();
            foreach (byte portNumber in hostDdbPortResponse.Data.PortList)
            {
                Response<DdbPortInfo> ddbPortResponse = reader.ParsePort(portNumber);
                if (!ddbPortResponse.Result.IsSuccess())
                {
                    vPortsAvailableResponse.Result = ddbPortResponse.Result;
                    return vPortsAvailableResponse;
                }                
                if (ddbPortResponse.Data.SchemaLevelData.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.HasVirtualBaseDataLink))
                {
                    vPortsAvailableResponse.Data.Add(portNumber);
                }
            }
            vPortsAvailableResponse.Result = Result.GetSuccessResult();
            return vPortsAvailableResponse;
        }
        
        /// <summary>
        /// Yields one .ddb path per root folder, joining each root directly to a subpath that
        /// begins with a backslash. As an iterator, nothing runs until the result is enumerated. An
        /// empty root list, or any exception while building the subpath, yields nothing. For brand
        /// 1, language 2, family 0x10, custom code 0x20, version 3.4 and config 5, the subpath is
        /// \B_0001\L_0002\F_00100020\FW0030040005.ddb.
        /// </summary>
        public static IEnumerable<string> GetDatabasePaths(DraroVioId id, StdDriveLanguage language)
        {
            List<String> rootPaths;
            string subpath;
            try
            {
                rootPaths = RootPaths;
                if (rootPaths.IsNullOrEmpty())
                {
                    yield break;
                }
                // DpiSiId ids that pass IsRhinoPeripheral get an extra H_ folder built from the
                // host id's family, custom code, three-digit major and minor versions and config
                // code, and their FW name uses the DpiSiId's own version. All other ids share the
                // shorter layout.
                if (IsRhinoPeripheral(id))
                {
                    if (id is DpiSiId)
                    {
                        DpiSiId dsiId = (DpiSiId) id;
                        // Brand code and language are cast to UInt16 before being formatted as
                        // four hex digits.
                        subpath = @"\B_" + ((UInt16) id.BrandCode).ToString("X4", CultureInfo.InvariantCulture) +
                                  @"\L_" + ((UInt16) language).ToString("X4", CultureInfo.InvariantCulture) +
                                  @"\F_" + id.FamilyCode.ToString("X4", CultureInfo.InvariantCulture) +
                                  id.CustomCode.ToString("X4", CultureInfo.InvariantCulture) +
                                  @"\H_" + dsiId.HostId.FamilyCode.ToString("X4", CultureInfo.InvariantCulture) +
                                  dsiId.HostId.CustomCode.ToString("X4", CultureInfo.InvariantCulture) +
                                  dsiId.HostId.Version.Major.ToString("000", CultureInfo.InvariantCulture) +
                                  dsiId.HostId.Version.Minor.ToString("000", CultureInfo.InvariantCulture) +
                                  dsiId.HostId.ConfigCode.ToString("X4", CultureInfo.InvariantCulture) +
                                  @"\FW" + dsiId.Version.Major.ToString("000", CultureInfo.InvariantCulture) +
                                  dsiId.Version.Minor.ToString("000", CultureInfo.InvariantCulture) +
                                  id.ConfigCode.ToString("X4", CultureInfo.InvariantCulture) + ".ddb";
                    }
                    else
                    {
                        subpath = @"\B_" + ((UInt16) id.BrandCode).ToString("X4", CultureInfo.InvariantCulture) +
                                  @"\L_" + ((UInt16) language).ToString("X4", CultureInfo.InvariantCulture) +
                                  @"\F_" + id.FamilyCode.ToString("X4", CultureInfo.InvariantCulture) +
                                  id.CustomCode.ToString("X4", CultureInfo.InvariantCulture) + @"\FW" +
                                  id.Version.Major.ToString("000", CultureInfo.InvariantCulture) +
                                  id.Version.Minor.ToString("000", CultureInfo.InvariantCulture) +
                                  id.ConfigCode.ToString("X4", CultureInfo.InvariantCulture) + ".ddb";
                    }
                }
                else
                {
                    subpath = @"\B_" + ((UInt16) id.BrandCode).ToString("X4", CultureInfo.InvariantCulture) +
                              @"\L_" + ((UInt16) language).ToString("X4", CultureInfo.InvariantCulture) +
                              @"\F_" + id.FamilyCode.ToString("X4", CultureInfo.InvariantCulture) +
                              id.CustomCode.ToString("X4", CultureInfo.InvariantCulture) + @"\FW" +
                              id.Version.Major.ToString("000", CultureInfo.InvariantCulture) +
                              id.Version.Minor.ToString("000", CultureInfo.InvariantCulture) +
                              id.ConfigCode.ToString("X4", CultureInfo.InvariantCulture) + ".ddb";
                }
            }
            catch
            {
                yield break;
            }

            foreach (String rootPath in rootPaths)
            {
                yield return rootPath + subpath;
            }
        }

        /// <summary>
        /// LazyInitializer.EnsureInitialized runs FindRootDatabasePaths while the field is null. On
        /// concurrent first calls it may run more than once, but only one list is stored and
        /// returned to every caller. An empty list is kept as well, so the registry is not read
        /// again.
        /// </summary>
        public static List<String> RootPaths
        {
            get
            {
                LazyInitializer.EnsureInitialized(ref s_rootPaths, FindRootDatabasePaths);
                return s_rootPaths;
            }
        }

        /// <summary>
        /// Reads the primary and secondary path values from a fixed key under HKEY_CURRENT_USER,
        /// and a missing key gives an empty list. Each value is kept, primary first, only when
        /// HasContent accepts it and the folder exists. A secondary equal to the primary by
        /// case-sensitive string comparison is left out.
        /// </summary>
        private static List<string> FindRootDatabasePaths()
        {
            List<string> rootPaths = new List<string>();
            using (RegistryKey driveKey = Registry.CurrentUser.OpenSubKey(@"Software\Fenlevio Automation\RADrvDBMgr\Paths"))
            {
                if (driveKey == null)
                {
                    return rootPaths;
                }
                String path = driveKey.GetValue("PrimaryDBPath") as string;
                if (path.HasContent() && Directory.Exists(path))
                {
                    rootPaths.Add(path);
                }
                path = driveKey.GetValue("SecondaryDBPath") as string;
                if (path.HasContent() && !rootPaths.Contains(path) && Directory.Exists(path))
                {
                    rootPaths.Add(path);
                }
            }
            return rootPaths;
        }

        /// <summary>
        /// True only for family code 0xA0 with a config code other than 0xE0; GetDatabasePaths uses
        /// it to pick the host-qualified layout for DpiSiId ids.
        /// </summary>
        public static bool IsRhinoPeripheral(DraroVioId id)
        {
            return (id.FamilyCode == 0xA0) && (id.ConfigCode != 0xE0);
        }
    }
}
