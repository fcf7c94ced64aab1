// Stand-in for the protobuf-csharp-port 2.x runtime (namespace Google.ProtocolBuffers), which no
// package registry serves. ByteString: an immutable run of bytes, as the generated messages use
// for bytes fields.

namespace Google.ProtocolBuffers
{
  public sealed class ByteString
  {
    private readonly byte[] bytes;

    private ByteString(byte[] bytes)
    {
      this.bytes = bytes;
    }

    public static readonly ByteString Empty = new ByteString(new byte[0]);

    public int Length
    {
      get { return bytes.Length; }
    }

    internal static ByteString AttachBytes(byte[] data)
    {
      return new ByteString(data);
    }

    internal byte[] Bytes
    {
      get { return bytes; }
    }
  }
}
