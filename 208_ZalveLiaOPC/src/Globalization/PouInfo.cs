namespace ZalveLia.OPC.Globalization
{
    /// <summary>
    /// Class providing the constants strings used to compose and parse
    /// the POU information.
    /// </summary>
    public class PouInfo
    {
        /// <summary> Token used to describe the POU module CRC</summary>
        public const string IsaPouInfoTokenModuleCrc="module CRC";

        /// <summary> Token used to describe the POU module size</summary>
        public const string IsaPouInfoTokenModuleSize="module size";

        /// <summary> Token used to tell whether the POU was modified</summary>
        public const string Isa5PouInfoTokenIsModified="is modified";

        /// <summary>
        /// The embedded format to compose a variable POU info (ZalveLia 5 version)
        /// </summary>
        public static readonly string Isa5PouInfoFormat = "POU{0}, module CRC={1}, module size={2}, is modified={3}";
    }
}
