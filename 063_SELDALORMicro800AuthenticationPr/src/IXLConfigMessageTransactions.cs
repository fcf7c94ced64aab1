using System;
using System.Text;

using SELDALOR.PipeBase;

namespace SELDALOR.Micro800.AuthenticationProtocol
{
  public sealed class IXLConfigMessageTransactions
  {
    private const uint KeyedAccessClassID = 0x350;
    private const uint LocalNetworkID = 0xFFFF;
    private const byte ExchangeKeyService = 0x4C;
    private const byte ChallengeKeyService = 0x4D;
    private const byte ChangeKeyService = 0x4E;
    private const byte EndKeyedAccessService = 0x4F;

    public static PipeTransaction GetExchangeKeyPacket(UInt16 capMask) {
      return new CIPMessageTransaction(KeyedAccessClassID, 1, LocalNetworkID, ExchangeKeyService, GetExchangeKeyPacketData(capMask));
    }

    public static PipeTransaction ChallengeKeyPacket(UInt16 levelOfServiceIndex, byte keySize, Byte[] challengeKey, string ownerIDString) {
      return new CIPMessageTransaction(KeyedAccessClassID, 1, LocalNetworkID, ChallengeKeyService, ChallengeKeyPacketData(levelOfServiceIndex, keySize, challengeKey, ownerIDString));
    }

    public static PipeTransaction ChangeKeyPacket(UInt16 levelOfServiceIndex, byte keySize, Byte[] challengeKey, Byte[] newPassKey) {
      return new CIPMessageTransaction(KeyedAccessClassID, 1, LocalNetworkID, ChangeKeyService, ChangeKeyPacketData(levelOfServiceIndex, keySize, challengeKey, newPassKey));
    }

    /// <summary>
    /// This packet carries no data, unlike the other three services.
    /// </summary>
    public static CIPMessageTransaction EndKeyedAccessPacket() {
      return new CIPMessageTransaction(KeyedAccessClassID, 1, EndKeyedAccessService);
    }

    private static byte[] GetExchangeKeyPacketData(UInt16 capMask) {
      // Byte 0-1 Capability mask
      var data = BitConverter.GetBytes(capMask);
      return data;
    }

    private static byte[] ChallengeKeyPacketData(UInt16 levelOfServiceIndex, byte keySize, Byte[] challengeKey, String ownerIDString) {
      // The length counts UTF-16 chars, not bytes. A null ownerIDString throws here.
      UInt16 ownerIDLength = (UInt16)ownerIDString.Length;

      // example result for TargetID "MyPLC-1"
      // 02 00  Level Of Service
      // 10     Key Size - the passkey size which differs for each level.
      // 0b 84 f6 d6 8b a3 17 0c f2 2f d4 95 21 28 93 12 // this is challengekey, single array
      // 07 00  owner ID length, 2 bytes
      // 4d 00 79 00 50 00 4c 00 43 00 2d 00 31 00   // this is string "MyPLC-1", each character 2 bytes

      var bufferSize = 2 + 1 + keySize + 2 + ownerIDLength * 2;
      // Size example: a 16-byte key and the 7-character owner ID "MyPLC-1" give 2 + 1 + 16 + 2 +
      // 14 = 35 bytes.
      var buffer = new byte[bufferSize];

      var size = 0;
      var offset = 0;

      // Level of service Index (2)
      size = 2;
      // BitConverter follows the host byte order. The example above expects little-endian, so 2
      // gives 02 00.
      Array.Copy(BitConverter.GetBytes(levelOfServiceIndex), 0, buffer, offset, size);
      offset += size;

      // Key Size (1)
      size = 1;
      buffer[offset] = keySize;
      offset += size;

      // Challenge Key (KeySize)
      size = keySize;
      // challengeKey must hold at least keySize bytes, or Array.Copy throws ArgumentException.
      // Extra bytes are ignored.
      Array.Copy(challengeKey, 0, buffer, offset, size);
      offset += size;

      // Owner ID length (2)
      size = 2;
      Array.Copy(BitConverter.GetBytes(ownerIDLength), 0, buffer, offset, size);
      offset += size;

      // Owner ID (ownerIDLength * 2)
      size = ownerIDLength * 2;
      // Encoding.Unicode is UTF-16 little-endian, so each char of the string takes 2 bytes and the
      // copy length matches ownerIDLength * 2.
      Array.Copy(Encoding.Unicode.GetBytes(ownerIDString), 0, buffer, offset, size);

      return buffer;
    }

    private static byte[] ChangeKeyPacketData(UInt16 levelOfServiceIndex, byte keySize, Byte[] challengeKey, Byte[] newPassKey) {
      //  Level of Service Index (2)
      //  Key Size               (1)
      //  Challenge Key          (KeySize)
      //  Passkey                (KeySize)

      var bufferSize = 2 + 1 + (keySize << 1);
      // keySize << 1 is 2 * keySize, for the challenge key and the passkey of equal size. Example:
      // keySize 16 gives 2 + 1 + 32 = 35 bytes.
      var buffer = new byte[bufferSize];

      var size = 0;
      var offset = 0;

      // Level of service Index (2)
      size = 2;
      Array.Copy(BitConverter.GetBytes(levelOfServiceIndex), 0, buffer, offset, size);
      offset += size;

      // Key Size (1)
      size = 1;
      buffer[offset] = keySize;
      offset += size;

      // Challenge Key (KeySize)
      size = keySize;
      Array.Copy(challengeKey, 0, buffer, offset, size);
      offset += size;

      // New Password Key (KeySize)
      size = keySize;
      // newPassKey must also hold at least keySize bytes. Only the first keySize bytes are sent.
      Array.Copy(newPassKey, 0, buffer, offset, size);

      return buffer;
    }

    /// <summary>
    /// data is only read here. Passing it by ref does not change it.
    /// </summary>
    public static void ParseGetExchangeKeyReplyPacket(ref byte[] data, out UInt16 capabilityCode, out byte keySize, out byte[] exchangeKey) {
      /* Result Parse
        Byte   0-1  Capability Code
        Byte   2    KeySize
        Bytes  3-   Exchange Key (KeySize bytes)
      */

      capabilityCode = ParseItem<UInt16>(data, 0, 2, (array, index, size) => BitConverter.ToUInt16(array, index));
      keySize = ParseItem<byte>(data, 2, 1, (array, index, size) => array[index]);
      // keySize comes from the reply itself, so a short reply throws before any key bytes are
      // read.
      exchangeKey = ParseItem<byte[]>(data, 3, keySize, (array, index, size) => {
        var key = new byte[size];
        Array.Copy(array, index, key, 0, size);
        return key;
      });
    }

    /// <summary>
    /// Throws IndexOutOfRangeException when the field would run past the end of data. This check
    /// happens before the parser runs.
    /// </summary>
    private static T ParseItem<T>(byte[] data, int offset, int length, Func<byte[], int, int, T> parser) {
      if (offset + length > data.Length) {
        throw new IndexOutOfRangeException();
      }

      return parser(data, offset, length);
    }
  }
}
