using System;
using System.Linq;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Config
{
    /// <summary>
    /// The headers for the first block of a DPI configuration file
    /// </summary>
    public class DpiConfigHeaderBlockOne
    {
        /// <summary>
        /// Gets the number of blocks referenced by the Header
        /// </summary>
        public ushort NumberOfBlocks { get; private set; }

        /// <summary>
        /// Gets the ID of the device this config is for
        /// </summary>
        public DpiId DeviceId { get; private set; }

        /// <summary>
        /// Gets the Series Number of the Device
        /// </summary>
        public byte SeriesNumber { get; private set; }

        /// <summary>
        /// Gets the CharSet Code for the data in this config.
        /// </summary>
        public byte CharSetCode { get; private set; }

        /// <summary>
        /// Gets the Rating Code of this config
        /// </summary>
        public uint RatingCode { get; private set; }

        /// <summary>
        /// Gets the UUID of the custom firmware for this config (or empty, the default if there is none)
        /// </summary>
        public Guid CustomFirmwareUuid { get; private set; }

        /// <summary>
        /// Gets the name of this config.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiConfigHeaderBlockOne"/> class.
        /// </summary>
        public DpiConfigHeaderBlockOne(ushort numberOfBlocks, DpiId deviceId, byte seriesNumber,
            byte charSetCode, uint ratingCode, Guid customFirmwareUuid, string name)
        {
            NumberOfBlocks = numberOfBlocks;
            DeviceId = deviceId;
            SeriesNumber = seriesNumber;
            CharSetCode = charSetCode;
            RatingCode = ratingCode;
            CustomFirmwareUuid = customFirmwareUuid;
            Name = name;
        }

        /// <summary>
        /// Attempts to parse file header info contained within the supplied block.
        /// </summary>
        public static Response<DpiConfigHeaderBlockOne> TryParse(DpiConfigBlock block)
        {
            byte[] data = block.Data.ToArray();

            // The first block's layout is fixed: block count at 0, brand code at 2, family 4,
            // config 5, series 6, version 7 and 8, charset 9, rating 10, UUID 16, name 32. All
            // multi-byte values use the machine's byte order through BitConverter.
            ushort numberOfBlocks = BitConverter.ToUInt16(data, 0);
            DraroVioBrandCode brandCode = (DraroVioBrandCode)BitConverter.ToUInt16(data, 2);
            byte familyCode = data[4];
            byte configCode = data[5];
            byte seriesNumber = data[6];
            // The header carries only major and minor version bytes; the remaining DpiId fields
            // are filled with 0 and an empty Version.
            DpiId deviceId = new DpiId(new Version(data[7], data[8]), brandCode, familyCode, configCode, 0, new Version());
            byte charsetcode = data[9];
            // A code other than 1 is only logged; parsing continues and the name is still decoded
            // as West European.
            if (charsetcode != 1)
            {
                Logger.Instance.Warn(
                    "Character set code is not West-Europe: " + charsetcode.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            uint ratingCode = BitConverter.ToUInt32(data, 10);
            byte[] guidData = new byte[16];
            // Bytes 14 and 15 are skipped because assembly writes them as padding.
            Buffer.BlockCopy(data, 16, guidData, 0, 16);
            Guid uuid = new Guid(guidData);
            // The name keeps its trailing pad spaces or zeros, unlike the texts in the second
            // header block, which are trimmed.
            string name = OtherEncoding.WestEurope.GetString(data, 32, 16);
            return new Response<DpiConfigHeaderBlockOne>(new DpiConfigHeaderBlockOne(numberOfBlocks, deviceId,
                seriesNumber, charsetcode, ratingCode, uuid, name), DateTime.UtcNow);
        }

        /// <summary>
        /// Attempts to assemble file header info contained within this item into a config block.
        /// </summary>
        /// <param name="blockNumber">The block number to assign the block during assembly.</param>
        /// <returns>An empty response if assembly failed with the errors that resulted, or a response containing the assembled header block if it succeeded.</returns>
        public Response<DpiConfigBlock> TryAssemble(ushort blockNumber)
        {
            // The encoding check comes before the length check, so a name that fails both reports
            // only the encoding error.
            if (!OtherEncoding.WestEurope.MeetsEncoding(Name))
            {
                return new Response<DpiConfigBlock>(new Result("Provided 'Name' can not be encoded as West European.", string.Empty,
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.BadCharacter_Message,
                    this.Name)));
            }
            // A name of at most 16 characters is padded to exactly 16 below, which keeps the UUID
            // and the trailing fields at fixed offsets.
            if (Name.Length > 16)
            {
                return new Response<DpiConfigBlock>(new Result("Provided 'Name' has more than 16 characters", string.Empty,
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.StringTooLong_Message, 16)));
            }
            // The layout adds up to 64 bytes: 2+2+1+1+1+1+1+1+4+2 = 16, then 16 UUID bytes, 16
            // name bytes and 16 zero bytes.
            var data = new System.Collections.Generic.List<byte>(64);
            data.AddRange(BitConverter.GetBytes(NumberOfBlocks));
            data.AddRange(BitConverter.GetBytes((ushort)DeviceId.BrandCode));
            data.Add(DeviceId.FamilyCode);
            data.Add(DeviceId.ConfigCode);
            data.Add(SeriesNumber);
            // Version parts above 255 are cut down to their low byte by the cast.
            data.Add((byte)DeviceId.Version.Major);
            data.Add((byte)DeviceId.Version.Minor);
            data.Add(CharSetCode);
            data.AddRange(BitConverter.GetBytes(RatingCode));
            // These two zero bytes place the UUID at offset 16, where TryParse reads it.
            data.Add(0);
            data.Add(0);
            data.AddRange(CustomFirmwareUuid.ToByteArray());
            data.AddRange(OtherEncoding.WestEurope.GetBytes(Name.PadRight(16)));
            // The last 16 bytes are left as zeros, and TryParse does not read them.
            data.AddRange(new byte[16]);
            return new Response<DpiConfigBlock>(new DpiConfigBlock(blockNumber, data), DateTime.UtcNow);
        }
    }
}
