/*
 * Reads per-port drive data from a compound storage file and caches the parsed result by port
 * number. ParsePort first has the base reader build the port's schema-level data, then opens that
 * port's storage and fills the same DnoPortInfo from several named streams. Some streams are read
 * only when the schema's extended support bits or the storage version allow it. Each stream is
 * read as Unicode BSTR strings in a fixed order, so each loader's read order must match the stream
 * layout. Any exception becomes a failed Response instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Connections.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.ComMfc;
using OpenMcdf;

namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
    /// <summary>
    /// Class that reads in DDB file information
    /// </summary>
    internal class DnoReader : DdbReader
    {
        /// <summary>
        /// Cache of fully loaded ports keyed by port number; it is read and written only inside
        /// lock(this).
        /// </summary>
        readonly SortedList<byte, DnoPortInfo> m_portsInfo = new SortedList<byte, DnoPortInfo>();

        /// <summary>
        /// Lets the base reader build a DnoPortInfo, which is what makes the cast of the base
        /// result in ParsePort valid.
        /// </summary>
        protected override DdbPortInfo CreatePortInfo()
        {
            return new DnoPortInfo();
        }

        /// <summary>
        /// This method computes the DNO information from the COM structure
        /// </summary>
        public Response<DnoPortInfo> ParseDnoPort(byte port)
        {
            // Goes through ParsePort, so the cache and all stream loading apply, then converts the
            // response to the derived type.
            return ParsePort(port).To<DnoPortInfo>();
        }

        #region Overrides of DdbReader
        public override Response<DdbPortInfo> ParsePort(byte port)
        {
            try
            {
                DnoPortInfo ddbPort;
                // A cached port is returned with the current time as its time stamp. The lock is
                // not held while parsing, so two threads asking for the same uncached port may
                // both parse it; the later store replaces the earlier.
                lock (this)
                {
                    if (m_portsInfo.TryGetValue(port, out ddbPort))
                    {
                        return new Response<DdbPortInfo>(ddbPort, DateTime.UtcNow);
                    }
                }
                Response<DdbPortInfo> ddbPortResponse = base.ParsePort(port);
                // A base failure is passed on unchanged and nothing is cached.
                if (!ddbPortResponse.Result.IsSuccess())
                {
                    return new Response<DdbPortInfo>(ddbPortResponse);
                }
                ddbPort = (DnoPortInfo)ddbPortResponse.Data;
                // CurrentPort must be set before GetPortStorage, which is called with it.
                ddbPort.CurrentPort = port;
                Storage portStorage = GetPortStorage(ddbPort.CurrentPort);
                // Without a storage for the port the result is a failure carrying the
                // no-schema-info resource message, and the port is not cached.
                if (portStorage == null)
                {
                    if (Logger.Instance.IsErrorEnabled)
                    {
                        Logger.Instance.Error(string.Format(CultureInfo.InvariantCulture, "No Storage information for port {0} for: {1}", port, ConnectionPath));
                    }
                    return new Response<DdbPortInfo>(new Result("storage for port doesn't exist: " + ddbPort.CurrentPort.ToDecString(), String.Empty, Resources.NoPortSchemaInfo));
                }

                // User parameter and project data are always loaded; the remaining streams depend
                // on the schema's extended support bits.
                LoadPortUserParameterData(portStorage, ddbPort, PortType.Real);
                LoadPortUserProjectData(portStorage, ddbPort);

                if (ddbPort.SchemaLevelData.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.RatingTableObj))
                {
                    LoadRatingTableUserProjectData(portStorage, ddbPort);
                }

                // Virtual user parameters are loaded only when both the base data link flag and
                // the virtual user parameter flag are set.
                if (ddbPort.SchemaLevelData.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.HasVirtualBaseDataLink) &&
                    ddbPort.SchemaLevelData.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.HasVirtualUserParameterData))
                {
                    LoadPortUserParameterData(portStorage, ddbPort, PortType.Virtual);
                }
                if (ddbPort.SchemaLevelData.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.DeviceLogix))
                {
                    LoadPortDlxHlpData(portStorage, ddbPort);
                }                
                lock (this)
                {
                    // Reached only when every load returned without throwing, so the cache never
                    // holds a partly loaded port.
                    m_portsInfo[port] = ddbPort;
                }
                return new Response<DdbPortInfo>(ddbPort, ddbPortResponse.ReceiveTimeStamp);
            }
            catch (Exception e)
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error(string.Format(CultureInfo.InvariantCulture, "Error parsing port data for port {0} for: {1}", port, ConnectionPath), e);
                }
                // Any exception from the base reader or a stream loader, such as a number string
                // that fails to parse, ends here as a failed response.
                return new Response<DdbPortInfo>(e);
            }
        }
        #endregion


        /// <summary>
        /// Reads the DeviceLogix help data as a decimal size string followed by the data string as
        /// bytes. Storages older than the DL version leave DlxData untouched.
        /// </summary>
        private void LoadPortDlxHlpData(Storage portStorage, DnoPortInfo portInfo)
        {
            if (portInfo.PortStorageVersionInfo.StorageVersion < (int)StorageVersion.DL)
            {
                return;
            }
            
            const string streamName = "DeviceLogixHLPData";

            using (Stream stream = portStorage.OpenStream(streamName, MfcStorageFlags.ReadOnly))
            {
                BinaryReader binaryReader = new BinaryReader(stream, Encoding.Unicode);

                portInfo.DlxData.nDlxHlpSize = Int32.Parse(binaryReader.ReadBstr(), CultureInfo.InvariantCulture);
                portInfo.DlxData.dlxHlpData  = binaryReader.ReadBstrAsByteArray();
            }
        }

        /// <summary>
        /// Reads the real or the virtual user parameter stream, as chosen by portType. The loop
        /// reads exactly one string per parameter already present in the target ParameterData, in
        /// the dictionary's enumeration order, so that order must match the stream.
        /// </summary>
        private void LoadPortUserParameterData(Storage portStorage, DnoPortInfo ddbPort, PortType portType)
        {
            Guard.ArgumentNotNull(ddbPort, "ddbPort");
            
            string streamName = "UserParameterData";
            if (portType == PortType.Virtual)
            {
                streamName = "VirtualUserParameterData";
            }
            using (Stream stream = portStorage.OpenStream(streamName, MfcStorageFlags.ReadOnly))
            {
                BinaryReader binaryReader = new BinaryReader(stream, Encoding.Unicode);
                int count;
                // The leading count string is parsed with TryParse, which leaves count at zero
                // rather than throwing on bad text.
                int.TryParse(binaryReader.ReadBstr(), out count);
                if (portType == PortType.Virtual)
                {
                    foreach (var param in ddbPort.VirtualBaseParameterData.ParameterData.Values)
                    {
                        param.SetUserParameterData(binaryReader.ReadBstr());
                    }
                }
                else
                {
                    foreach (var param in ddbPort.BaseParameterData.ParameterData.Values)
                    {
                        param.SetUserParameterData(binaryReader.ReadBstr());
                    }
                }
            }
        }

        /// <summary>
        /// For storages older than the DL version the stream is not opened and both rating values
        /// are set to zero.
        /// </summary>
        private void LoadRatingTableUserProjectData(Storage portStorage, DnoPortInfo portInfo)
        {
            if (portInfo.PortStorageVersionInfo.StorageVersion < (int)StorageVersion.DL)
            {
                portInfo.RatingTableData.nRatingCode    = 0;
                portInfo.RatingTableData.nRatingOptions = 0;
                return;
            }

            const string streamName = "UserRatingTableData";

            using (Stream stream = portStorage.OpenStream(streamName, MfcStorageFlags.ReadOnly))
            {
                BinaryReader binaryReader = new BinaryReader(stream, Encoding.Unicode);
             
                portInfo.RatingTableData.nRatingCode    = Int32.Parse(binaryReader.ReadBstr(), CultureInfo.InvariantCulture);
                portInfo.RatingTableData.nRatingOptions = Int32.Parse(binaryReader.ReadBstr(), CultureInfo.InvariantCulture);
            }
        }
        
        /// <summary>
        /// Reads the UserProjectData stream into a new Stream_UserProjectData, which replaces the
        /// port's value only after every string was read.
        /// </summary>
        private void LoadPortUserProjectData(Storage portStorage, DnoPortInfo ddbPort)
        {
            Guard.ArgumentNotNull(ddbPort, "ddbPort");

            const string streamName = "UserProjectData";

            using (Stream stream = portStorage.OpenStream(streamName, MfcStorageFlags.ReadOnly))
            {
                BinaryReader binaryReader = new BinaryReader(stream, Encoding.Unicode);
                Stream_UserProjectData userProjectData = new Stream_UserProjectData();

                // The first string is read only to move past it.
                binaryReader.ReadBstr();
                
                string tempString = binaryReader.ReadBstr();
                // A lone "@" is read as an empty value; the same rule is applied to the auxiliary
                // data and the user-defined text.
                if (tempString == "@")
                {                   
                    tempString = "";
                }
                userProjectData.HarmonyPath = tempString;
                
                tempString = binaryReader.ReadBstr();
                if (tempString == "@")
                {
                    tempString = "";
                }
                userProjectData.AuxCommData = tempString;

                // The first 21 characters are dropped, and the next eight are read as two 4-digit
                // hex fields. For a remainder starting "00100002", the static assembly number is
                // 16 and the number of ports is 2. A string too short for these Substring calls
                // throws, and ParsePort reports that as a failure.
                string assemblyInfo = binaryReader.ReadBstr().Substring(21);
                int nStaticAssemblyNumber = Int32.Parse(assemblyInfo.Substring(0, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                int nNumberOfPorts        = Int32.Parse(assemblyInfo.Substring(4, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                userProjectData.StaticAssemblyNumber = nStaticAssemblyNumber;
                userProjectData.NumberOfPorts = nNumberOfPorts;
                
                // The first 19 characters are dropped before the "@" check.
                tempString = binaryReader.ReadBstr().Substring(19);
                if (tempString == "@")
                {
                    tempString = "";
                }
                userProjectData.UserDefinedText = tempString;
                
                int numberOfQdmParameters = Int32.Parse(binaryReader.ReadBstr(), CultureInfo.InvariantCulture);
                userProjectData.NumberOfQDMParameters = numberOfQdmParameters;

                string listOfPortQdmParameters = binaryReader.ReadBstr();
                userProjectData.QDMParameterList = listOfPortQdmParameters;

                // Only storages at the Felina version or later are read for an access level; for
                // older ones AccessLevel keeps its default.
                if (ddbPort.PortStorageVersionInfo.StorageVersion >= (int)StorageVersion.Felina)
                {
                    int accessLevel = Int32.Parse(binaryReader.ReadBstr(), CultureInfo.InvariantCulture);
                    userProjectData.AccessLevel = accessLevel;
                }
                ddbPort.UserProjectData = userProjectData;
            }
        }
    }
}
