/*
 * Named integer positions for verification configuration values: five CRC entries for processor A
 * at 0 to 8, the same five for processor B at 10 to 18, then verified status and application code.
 */
namespace TORLELIX.ModelInterface.Common
{
    public static class VerificationConfigConsts
    {
        public static readonly int ProcessorA_IOConfigCRC = 0;
        public static readonly int ProcessorA_APPConfigPart1CRC = 2;
        public static readonly int ProcessorA_APPConfigPart2CRC = 4;
        public static readonly int ProcessorA_LedConfigCRC = 6;
        public static readonly int ProcessorA_PluginCRC = 8;

        public static readonly int ProcessorB_IOConfigCRC = 10;
        public static readonly int ProcessorB_APPConfigPart1CRC = 12;
        public static readonly int ProcessorB_APPConfigPart2CRC = 14;
        public static readonly int ProcessorB_LedConfigCRC = 16;
        public static readonly int ProcessorB_PluginCRC = 18;

        /// <summary>
        /// The CRC entries step by two, while these last two step by one.
        /// </summary>
        public static readonly int VerifiedStatus = 20;
        public static readonly int ApplicationCode = 21;
    }
}
