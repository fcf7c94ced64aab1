/*
 * Reads binary data like BinaryReader, but for a big-endian controller it byte-swaps unsigned 16-
 * and 32-bit reads so they decode as big-endian. Other reads keep BinaryReader's little-endian
 * order. The first constructor reads from the given reader's underlying stream.
 */
using System.IO;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    public class OptimusReader : BinaryReader
    {
        private readonly bool isBigEndianController;
        public OptimusReader(BinaryReader reader, 
            bool isBigEndianController) : base(reader.BaseStream)
        {
            this.isBigEndianController = isBigEndianController;
        }

        public OptimusReader(Stream reader, bool isBigEndianController) 
            : base(reader)
        {
            this.isBigEndianController = isBigEndianController;
        }

        public override uint ReadUInt32()
        {
            return isBigEndianController
                ? BigEndian.SwapUInt32(base.ReadUInt32()) : base.ReadUInt32();
        }

        public override ushort ReadUInt16()
        {
            return isBigEndianController
                ? BigEndian.SwapUInt16(base.ReadUInt16()) : base.ReadUInt16();
        }
    }
}
