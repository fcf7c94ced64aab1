// Stand-in for the Microsoft Avro library's Codec (Microsoft.Hadoop.Avro.Container), which no registry
// here serves: the compression of a container file's blocks, handed on to Apache.Avro's codecs.
using ApacheCodec = Avro.File.Codec;

namespace Microsoft.Hadoop.Avro.Container
{
    public sealed class Codec
    {
        public static readonly Codec Null = new Codec(ApacheCodec.Type.Null);

        public static readonly Codec Deflate = new Codec(ApacheCodec.Type.Deflate);

        private readonly ApacheCodec.Type type;

        private Codec(ApacheCodec.Type type)
        {
            this.type = type;
        }

        internal ApacheCodec Create()
        {
            return ApacheCodec.CreateCodec(this.type);
        }
    }
}
