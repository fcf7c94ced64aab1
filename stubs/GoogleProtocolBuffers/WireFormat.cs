// Stand-in for the protobuf-csharp-port 2.x runtime (namespace Google.ProtocolBuffers): tag
// layout of the protobuf wire format, small helpers and the exceptions the runtime throws.
using System;
using System.IO;

namespace Google.ProtocolBuffers
{
  public static class WireFormat
  {
    internal const int Varint = 0;
    internal const int Fixed64 = 1;
    internal const int LengthDelimited = 2;
    internal const int StartGroup = 3;
    internal const int EndGroup = 4;
    internal const int Fixed32 = 5;

    public static bool IsEndGroupTag(uint tag)
    {
      return (tag & 7) == EndGroup;
    }

    internal static uint MakeTag(int fieldNumber, int wireType)
    {
      return (uint)(fieldNumber << 3) | (uint)wireType;
    }

    internal static int GetTagFieldNumber(uint tag)
    {
      return (int)(tag >> 3);
    }

    internal static int GetTagWireType(uint tag)
    {
      return (int)(tag & 7);
    }
  }

  public static class ThrowHelper
  {
    public static void ThrowIfNull(object value, string name)
    {
      if (value == null)
      {
        throw new ArgumentNullException(name);
      }
    }
  }

  /// <summary>Thrown when the bytes read are not a valid encoding of the message.</summary>
  public class InvalidProtocolBufferException : IOException
  {
    public InvalidProtocolBufferException(string message) : base(message)
    {
    }
  }

  /// <summary>
  /// Extensions are not used by the data types of this program, so the registry is always empty.
  /// </summary>
  public sealed class ExtensionRegistry
  {
    private ExtensionRegistry()
    {
    }

    public static readonly ExtensionRegistry Empty = new ExtensionRegistry();
  }
}
