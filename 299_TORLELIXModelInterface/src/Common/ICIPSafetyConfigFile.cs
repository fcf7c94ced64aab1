/*
 * A CIP file with safety details (processor, file kind, CRC and user data) and its own parse from
 * a reverted packet.
 */
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.ModelInterface.Common
{
    public interface ICIPSafetyConfigFile : ICIPFile, IConfigObject
    {
        eProcessorType Processor { get; set; }
        SafetyFileKind FileKind { get; set; }
        ushort FileCRC { get; }

        byte[] ConfigUserData { get; set; }

        void FromRevertedPacket(byte[] data);
    }
}
