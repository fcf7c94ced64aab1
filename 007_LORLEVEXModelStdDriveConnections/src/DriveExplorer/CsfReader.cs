/*
 * Reads a CSF file fully into memory and splits it into per-port records. Open checks that the
 * file exists and passes the stream to LoadBaseDescriptionData, which decodes the 14-byte header
 * (format version 4 to 7, instance count, upload type, protocol). InitializePortData then walks
 * each instance record in turn, storing its header, virtual/dual info, raw 66-byte blocks and
 * DeviceLogix bytes in m_portsInfo, keyed by port. Afterwards each stored port has its blocks
 * parsed into DPI config blocks and a DpiConfigParsedSet. Thrown exceptions and rejected headers
 * reach the caller as a Result, and PortsInfo exposes the ports sorted by port number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.StdDrive.Connections.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.StdDrive.Connections.DriveExplorer
{
    /// <summary>
    /// This class reads *.csf files.
    /// </summary>
    internal class CsfReader
    {
        /// <summary>
        /// Path given to Open, kept so the unsupported-version error in LoadBaseDescriptionData can
        /// name the file.
        /// </summary>
        private string m_strConnectionPath;
        /// <summary>
        /// Whole file contents; every header and block offset computed below is an index into this
        /// array, and each load assigns a new array.
        /// </summary>
        private byte[] m_dataArray;

        /// <summary>
        /// Initializes a new instance of the <see cref="CsfReader" /> class.
        /// </summary>
        public CsfReader()
        {
            // Field initializers run before the constructor body, so m_portsInfo already exists
            // here even though it is declared further down; PortsInfo gives callers read-only
            // access to it.
            PortsInfo = new ReadOnlySortedList<byte, CsfPortInfo>(m_portsInfo);
        }

        /// <summary>
        /// Gets the file format version from the header.
        /// </summary>
        public ushort FileFormatVersion { get; private set; }

        /// <summary>
        /// Gets the number of instances from the header.
        /// </summary>
        public ushort NumberOfInstances { get; private set; }

        /// <summary>
        /// Gets the service CSF TypeOfUpload from the header.
        /// </summary>
        public TypeOfUpload TypeOfUpload { get; private set; }

        /// <summary>
        /// Gets the service CSF ConnectionProtocol from the header.
        /// </summary>
        public ConnectionProtocol ConnectionProtocol { get; private set; }

        /// <summary>
        /// Gets the read-only port information parsed from the csf stream.
        /// </summary>
        public ReadOnlySortedList<byte, CsfPortInfo> PortsInfo { get; private set; }

        /// <summary>
        /// Opens a *.csf file.
        /// </summary>
        /// <param name="path">The path to the *.csf file to open.</param>
        /// <returns>A <see cref="Result"/> instance holding information about the Open process.</returns>
        public Result Open(string path)
        {
            m_strConnectionPath = path;
            try
            {
                // A missing file gives an error Result here instead of letting File.Open throw
                // FileNotFoundException.
                if (!File.Exists(path))
                {
                    return new Result(
                        "file doesn't exist", 
                        string.Empty,
                        string.Format(CultureInfo.CurrentCulture, Resources.NotDEFile, path));
                }

                using (var fstream = File.Open(path, FileMode.Open, FileAccess.Read))
                {
                    if (fstream == null)
                    {
                        return new Result(
                            "unable to open file for reading",
                            string.Empty,
                            string.Format(CultureInfo.CurrentCulture, Resources.NotDEFile, path));
                    }

                    // LoadBaseDescriptionData copies the whole file into m_dataArray before
                    // parsing, so the stream is only needed while it runs and the using block
                    // disposes it afterwards.
                    return LoadBaseDescriptionData(fstream);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from opening or parsing are returned as a Result rather than thrown
                // to the caller.
                return ex.GetAsResult();
            }
        }

        /// <summary>
        /// Sorted list of CsfPortInfo instances parsed from the data stream.
        /// </summary>
        private readonly SortedList<byte, CsfPortInfo> m_portsInfo = new SortedList<byte, CsfPortInfo>();

        /// <summary>
        /// Loads the base description data.
        /// Includes the file header and port dictionary.
        /// </summary>
        /// <param name="stream">The stream holding the full CSF data.</param>
        /// <returns>A <see cref="Result"/> instance holding information about the parse process.</returns>
        private Result LoadBaseDescriptionData(FileStream stream)
        {
            try
            {
                // The header is 14 bytes, so anything shorter cannot hold even the header;
                // InitializePortData starts reading right after it.
                if (stream.Length < 14)
                {
                    return new Result(
                        "stream is less than 14 bytes long", 
                        string.Empty, 
                        Resources.UnableToOpenFileNotEnoughData);
                }

                m_dataArray = new byte[stream.Length];
                stream.Read(m_dataArray, 0, (int)stream.Length);

                // Bytes 0 and 1 hold the format version, read as a signed 16-bit value and
                // reinterpreted as ushort.
                FileFormatVersion = (ushort)BitConverter.ToInt16(m_dataArray, 0);

                // Only versions 4 through 7 are accepted; the per-instance layout read by
                // InitializePortData depends on which of these it is.
                if (FileFormatVersion < 4 || FileFormatVersion > 7)
                {
                    return new Result(
                        "file format version is unsupported: " + Math2.ToDecString(FileFormatVersion), 
                        string.Empty, 
                        string.Format(CultureInfo.CurrentCulture, Resources.FileFormatChangedError, m_strConnectionPath));
                }

                // Bytes 2 and 3 give the number of instance records after the header, which bounds
                // the loop in InitializePortData.
                NumberOfInstances = (ushort)BitConverter.ToInt16(m_dataArray, 2);

                // Bytes 4 and 5 select the upload type; a value outside 0 to 3 leaves TypeOfUpload
                // at its previous value, the enum default on a fresh reader.
                switch ((ushort)BitConverter.ToInt16(m_dataArray, 4))
                {
                    case 0:
                        TypeOfUpload = TypeOfUpload.NodeLoad;
                        break;
                    case 1:
                        TypeOfUpload = TypeOfUpload.SingleAllParameters;
                        break;
                    case 2:
                        TypeOfUpload = TypeOfUpload.SingleSelectedParameters;
                        break;
                    case 3:
                        TypeOfUpload = TypeOfUpload.SingleLinksOnly;
                        break;
                }

                // Byte 6 selects the protocol, 0 for DPI and 1 for SCANport; other values leave
                // ConnectionProtocol unchanged. Bytes 7 to 13 are not read.
                switch (m_dataArray[6])
                {
                    case 0:
                        ConnectionProtocol = ConnectionProtocol.DPIConnection;
                        break;
                    case 1:
                        ConnectionProtocol = ConnectionProtocol.SCANportConnection;
                        break;
                }

                // Skip past the header data
                InitializePortData();

                // We now have an index map telling us where each port's device instance info is located.
                // Now we need to get its block data.
                foreach (CsfPortInfo port in m_portsInfo.Values)
                {
                    // Blocks are parsed from BlockStartIndex using TotalBlocks from the instance
                    // header, which InitializePortData sets only for format version 7 and later.
                    var blkData = new DpiConfigBlockData(
                        GetBlocks(m_dataArray, port.BlockStartIndex, port.InstanceHeaderInfo.TotalBlocks));
                    // The parsed blocks replace the empty ConfigBlocks list created in
                    // InitializePortData.
                    port.PortBlockData.ConfigBlocks = new List<DpiConfigBlock>(blkData.Blocks);

                    // A failed parse is not turned into an error: ParsedData stays unset for that
                    // port and the loop moves on.
                    var parseResponse = DpiConfigParsedSet.TryParse(blkData, false);

                    if (parseResponse.Result.IsSuccess())
                    {
                        port.ParsedData = parseResponse.Data;
                    }
                }
            }
            catch (Exception ex)
            {
                return ex.GetAsResult();
            }

            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Parses numberOfBlocks consecutive config blocks starting at startIndex. The up-front
        /// check assumes 66 bytes per block, so startIndex 44 with 3 blocks needs at least 44 + 198
        /// = 242 bytes. TryParseConfigBlockData advances startIndex by ref, so each pass reads the
        /// next block, and ThrowIfNotSuccess turns a failed block into an exception that
        /// LoadBaseDescriptionData converts to its Result.
        /// </summary>
        private static List<DpiConfigBlock> GetBlocks(byte[] data, int startIndex, int numberOfBlocks)
        {
            var dpiBlocks = new List<DpiConfigBlock>();

            if ((data.Length) < startIndex + (numberOfBlocks * 66))
            {
                throw new ArgumentException("data length must be long enough to get all of the block data"); 
            }

            for (int i = 0; i < numberOfBlocks; i++)
            {
                var response = DPI.Config.ConfigBlockDpiAdapter.TryParseConfigBlockData(data, ref startIndex);
                response.Result.ThrowIfNotSuccess();
                dpiBlocks.Add(response.Data);
            }

            return dpiBlocks;
        }

        /// <summary>
        /// Initializes the port data by parsing the data stream for stream version specific port information.
        /// </summary>
        private void InitializePortData()
        {
            const int NumberOfBytesInHeaderStruct = 14;

            // Instance records start right after the 14-byte header; index then jumps from record
            // to record.
            int index = NumberOfBytesInHeaderStruct;

            // These are here due to ambiguity when we potentially get located within the Vd Info.
            bool containsPort;
            Int16 currentPort;

            // Each pass decodes one instance record and leaves index at the start of the next, so
            // a record must be fully consumed even when its port is a duplicate.
            for (var i = 0; i < NumberOfInstances; i++)
            {
                currentPort = BitConverter.ToInt16(m_dataArray, index);
                // Checked before parsing so that a repeated port still advances index but is not
                // added; the first record for a port is the one kept.
                containsPort = m_portsInfo.ContainsKey((byte)currentPort);
                // Record offsets 0 to 17 hold port, instance, active storage parameters, vendor,
                // family, configuration, major revision, custom drive code and custom drive
                // revision, 2 bytes each. RatingCode and TotalBlocks start at 0 and are set below
                // only for newer formats.
                var portInfo = new CsfPortInfo
                {
                    CurrentPort = currentPort, 
                    Instance = (ushort)BitConverter.ToInt16(m_dataArray, index + 2), 
                    InstanceHeaderInfo = new Stream_InstanceHeaderInfo
                    {
                        Port = BitConverter.ToInt16(m_dataArray, index),
                        Instance = (ushort)BitConverter.ToInt16(m_dataArray, index + 2),
                        ActiveStorageParameters = (ActiveStorageParameters)BitConverter.ToUInt16(m_dataArray, index + 4), 
                        VendorCode = (ushort)BitConverter.ToInt16(m_dataArray, index + 6), 
                        FamilyCode = (ushort)BitConverter.ToInt16(m_dataArray, index + 8), 
                        ConfigurationCode = (ushort)BitConverter.ToInt16(m_dataArray, index + 10), 
                        MajorRev = (ushort)BitConverter.ToInt16(m_dataArray, index + 12),
                        CustomConfiguredDriveCode = (ushort)BitConverter.ToInt16(m_dataArray, index + 14),
                        CustomConfiguredDriveRevision = (ushort)BitConverter.ToInt16(m_dataArray, index + 16),
                        RatingCode = 0,
                        TotalBlocks = 0
                    }, VirtualDualInfo = new Stream_VirtualDualInfo
                    {
                        IsVirtual = false,
                        IsDual = false
                    }, 
                    StartIndex = index
                };
                // vdOffset is the distance from the record start to its first block. Versions 4
                // and 5 give 18 + 8 = 26. Version 6 gives 18 + 4 rating + 2 flags + 4 DeviceLogix
                // size = 28, or 34 when virtual or dual adds three 2-byte product fields. Version
                // 7 adds 2 for TotalBlocks, giving 30 or 36.
                int vdOffset = 18;

                if (FileFormatVersion <= 5)
                {
                    // Versions 4 and 5 skip these 8 bytes unread, so rating, virtual/dual and
                    // DeviceLogix fields keep their defaults for them.
                    vdOffset += 8;
                }
                else if (FileFormatVersion >= 6)
                {
                    portInfo.InstanceHeaderInfo.RatingCode = BitConverter.ToUInt32(m_dataArray, index + vdOffset);
                    vdOffset += 4;
                    // Each flag is one byte; the post-increment moves vdOffset past it.
                    portInfo.VirtualDualInfo.IsVirtual = BitConverter.ToBoolean(m_dataArray, index + vdOffset++);
                    portInfo.VirtualDualInfo.IsDual = BitConverter.ToBoolean(m_dataArray, index + vdOffset++);

                    // The three product fields are present in the record only when either flag is
                    // set.
                    if (portInfo.VirtualDualInfo.IsVirtual || portInfo.VirtualDualInfo.IsDual)
                    {
                        portInfo.VirtualDualInfo.ProductFamilyCode = BitConverter.ToUInt16(m_dataArray, index + vdOffset);
                        vdOffset += 2;
                        portInfo.VirtualDualInfo.ProductConfigurationCode = BitConverter.ToUInt16(m_dataArray, index + vdOffset);
                        vdOffset += 2;
                        portInfo.VirtualDualInfo.ProductMajorRevision = BitConverter.ToUInt16(m_dataArray, index + vdOffset);
                        vdOffset += 2;
                    }

                    portInfo.VirtualDualInfo.DeviceLogixSize = BitConverter.ToInt32(m_dataArray, index + vdOffset);
                    vdOffset += 4;

                    if (FileFormatVersion >= 7)
                    {
                        portInfo.InstanceHeaderInfo.TotalBlocks = BitConverter.ToUInt16(m_dataArray, index + vdOffset);
                        vdOffset += 2;
                    }
                }

                portInfo.BlockStartIndex = index + vdOffset;
                byte[] subArray;
                int localIndex = portInfo.BlockStartIndex;
                ushort blockCount;

                portInfo.PortBlockData = new Stream_PortBlockData
                {
                    ConfigBlocks = new List<DpiConfigBlock>(),
                    RawBlocks = new List<byte[]>()
                };

                // The count is read from offset 2 inside the first block itself, not from the
                // record header.
                blockCount = BitConverter.ToUInt16(m_dataArray, localIndex + 2);

                // For version 7, a first group with fewer blocks than TotalBlocks means a second
                // group follows; for older versions TotalBlocks is 0, so this never sets IsDual,
                // though version 6 may already have set it from its flag.
                if (blockCount < portInfo.InstanceHeaderInfo.TotalBlocks)
                {
                    // DualMode present
                    portInfo.VirtualDualInfo.IsDual = true;
                }

                // Integer division counts the whole 66-byte blocks left: with 200 bytes remaining,
                // 200 / 66 = 3, so a count of 4 throws.
                if ((m_dataArray.Length - localIndex) / 66 < blockCount)
                {
                    throw new ArgumentException("data length must be long enough to get all of the block data");
                }

                // Each block is kept as a raw 66-byte copy, and localIndex moves 66 bytes per
                // block.
                for (int x = 0; x < blockCount; x++)
                {
                    subArray = new byte[66];
                    Array.Copy(m_dataArray, localIndex, subArray, 0, 66);
                    localIndex += 66;
                    portInfo.PortBlockData.RawBlocks.Add(subArray);
                }

                // The second group has its own count at offset 2 of its first block and gets the
                // same bounds check; its blocks are appended to the same RawBlocks list.
                if (portInfo.VirtualDualInfo.IsDual)
                {
                    ushort vdBlockCount = BitConverter.ToUInt16(m_dataArray, localIndex + 2);
                    if ((m_dataArray.Length - localIndex) / 66 < vdBlockCount)
                    {
                        throw new ArgumentException("data length must be long enough to get all of the block data");
                    }
                    for (int x = 0; x < vdBlockCount; x++)
                    {
                        subArray = new byte[66];
                        Array.Copy(m_dataArray, localIndex, subArray, 0, 66);
                        localIndex += 66;
                        portInfo.PortBlockData.RawBlocks.Add(subArray);
                    }
                }

                // Determine the start of the Device Instance Info.
                index = localIndex + Math.Max(0, portInfo.VirtualDualInfo.DeviceLogixSize);

                // DeviceLogix bytes sit after the block groups. index already skips them, with a
                // negative size counted as 0, and a positive size is copied into
                // DeviceLogixHlpData after checking that it fits in the remaining data.
                if (portInfo.VirtualDualInfo.DeviceLogixSize > 0)
                {
                    if (portInfo.VirtualDualInfo.DeviceLogixSize > m_dataArray.Length - localIndex)
                    {
                        throw new ArgumentException("data length must be long enough to get all of the device logix data");
                    }

                    var hlpArray = new Byte[portInfo.VirtualDualInfo.DeviceLogixSize];
                    Array.Copy(m_dataArray, localIndex, hlpArray, 0, portInfo.VirtualDualInfo.DeviceLogixSize);
                    localIndex += portInfo.VirtualDualInfo.DeviceLogixSize;
                    portInfo.VirtualDualInfo.DeviceLogixHlpData = hlpArray;
                }

                if (!containsPort)
                {
                    m_portsInfo.Add((byte)currentPort, portInfo);
                }
            }
        }
    }
}
