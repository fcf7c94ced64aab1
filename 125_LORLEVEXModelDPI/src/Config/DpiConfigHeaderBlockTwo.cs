using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Config
{
    /// <summary>
    /// The headers for the second block of a DPI configuration file
    /// </summary>
    public class DpiConfigHeaderBlockTwo
    {
        /// <summary>
        /// Gets the family text of this DPI configuration.
        /// </summary>
        public string FamilyText { get; private set; }

        /// <summary>
        /// Gets the Type of the Source of this DPI configuration.
        /// </summary>
        public DpiConfigSourceType SourceType { get; private set; }

        /// <summary>
        /// Gets the port number of the source the DPI configuration was read from.
        /// </summary>
        public byte SourcePortNumber { get; private set; }

        /// <summary>
        /// Gets the configuration instance of the Config Block at the source of this DPI configuration was read from.
        /// </summary>
        public ushort SourceConfigInstance { get; private set; }

        /// <summary>
        /// Gets the ID of the host device this config is for
        /// </summary>
        public DpiId HostId { get; private set; }

        /// <summary>
        /// Gets the Series Number of the host device the DPI configuration was destined for.
        /// </summary>
        public byte HostSeriesNumber { get; private set; }

        /// <summary>
        /// Gets the configuration text of the DPI config data, for ease of identification.
        /// </summary>
        public string ConfigText { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiConfigHeaderBlockTwo"/> class.
        /// </summary>
        public DpiConfigHeaderBlockTwo(string familyText, DpiConfigSourceType sourceType,
            byte sourcePortNumber, ushort sourceConfigInstance, DpiId hostId, byte hostSeriesNumber, string configText)
        {
            FamilyText = familyText;
            SourceType = sourceType;
            SourcePortNumber = sourcePortNumber;
            SourceConfigInstance = sourceConfigInstance;
            HostId = hostId;
            HostSeriesNumber = hostSeriesNumber;
            ConfigText = configText;
        }

        /// <summary>
        /// Attempts to parse file header info contained within the supplied block.
        /// </summary>
        public static Response<DpiConfigHeaderBlockTwo> TryParse(DpiConfigBlock block)
        {
            byte[] data = block.Data.ToArray();

            // Both texts are trimmed of trailing zeros and spaces, so padding added by TryAssemble
            // does not come back after a round trip.
            string familyText = OtherEncoding.WestEurope.GetString(data, 0, 16).TrimEnd('\0', ' ');
            // The source type byte is cast without a check, so values outside the enum pass
            // through unchanged.
            DpiConfigSourceType sourceType = (DpiConfigSourceType)data[16];
            byte portNumber = data[17];
            ushort configInstance = BitConverter.ToUInt16(data, 18);
            DraroVioBrandCode brandCode = (DraroVioBrandCode)BitConverter.ToUInt16(data, 20);
            byte familyCode = data[22];
            byte configCode = data[23];
            byte seriesNumber = data[24];
            // As in the first header block, only major and minor come from the data; the rest of
            // the DpiId is set to defaults.
            DpiId hostId = new DpiId(new Version(data[25], data[26]), brandCode, familyCode, configCode, 0, new Version());
            string configText = OtherEncoding.WestEurope.GetString(data, 32, 16).TrimEnd('\0', ' ');

            return new Response<DpiConfigHeaderBlockTwo>(new DpiConfigHeaderBlockTwo(familyText, sourceType, portNumber,
                configInstance, hostId, seriesNumber, configText), DateTime.UtcNow);
        }

        /// <summary>
        /// Attempts to assemble file header info contained within this item into a config block.
        /// </summary>
        /// <param name="blockNumber">The block number to assign the block during assembly.</param>
        /// <returns>An empty response if assembly failed with the errors that resulted, or a response containing the assembled header block if it succeeded.</returns>
        public Response<DpiConfigBlock> TryAssemble(ushort blockNumber)
        {
            // Both texts are checked for encoding first and then for length, in that order; the
            // first failure returns and the later checks do not run.
            if (!OtherEncoding.WestEurope.MeetsEncoding(FamilyText))
            {
                return new Response<DpiConfigBlock>(new Result("Provided 'Family Text' cannot be encoded as West European",
                    string.Empty, string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.BadCharacter_Message,
                    this.FamilyText)));
            }
            if (FamilyText.Length > 16)
            {
                return new Response<DpiConfigBlock>(new Result("Provided 'Family Text' is more than 16 characters long",
                    string.Empty, string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.StringTooLong_Message, 16)));
            }
            if (!OtherEncoding.WestEurope.MeetsEncoding(ConfigText))
            {
                return new Response<DpiConfigBlock>(new Result("Provided 'Config Text' cannot be encoded as West European",
                    string.Empty, string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.BadCharacter_Message,
                    this.ConfigText)));
            }
            if (ConfigText.Length > 16)
            {
                return new Response<DpiConfigBlock>(new Result("Provided 'Config Text' is more than 16 characters long",
                    string.Empty, string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.StringTooLong_Message, 16)));
            }
            // The layout is 16 family text, type, port, 2-byte instance, 2-byte brand, family,
            // config, series, major, minor, which makes 27 bytes. Then 5 zero bytes bring
            // ConfigText to offset 32, and 16 more close the 64-byte block.
            var data = new List<byte>(64);
            data.AddRange(OtherEncoding.WestEurope.GetBytes(FamilyText.PadRight(16)));
            data.Add((byte)SourceType);
            data.Add(SourcePortNumber);
            data.AddRange(BitConverter.GetBytes(SourceConfigInstance));
            data.AddRange(BitConverter.GetBytes((ushort)HostId.BrandCode));
            data.Add(HostId.FamilyCode);
            data.Add(HostId.ConfigCode);
            data.Add(HostSeriesNumber);
            // Version parts above 255 are truncated to one byte by the cast.
            data.Add((byte)HostId.Version.Major);
            data.Add((byte)HostId.Version.Minor);
            // This padding is what puts ConfigText at offset 32, where TryParse reads it; changing
            // the field sizes above means changing this count too.
            data.AddRange(new byte[5]);
            data.AddRange(OtherEncoding.WestEurope.GetBytes(ConfigText.PadRight(16)));
            data.AddRange(new byte[16]);
            return new Response<DpiConfigBlock>(new DpiConfigBlock(blockNumber, data), DateTime.UtcNow);
        }
    }
}
