/*
 * Extension helpers: RotateLeft rotates a 64-bit value left by the given count, and GetUInt64
 * reads eight bytes starting at pos in native byte order.
 */
namespace SELDALOR.AstCompare.Utility {
    public static class IntHelpers {
        public static ulong RotateLeft(this ulong original, int bits) {
            return (original << bits) | (original >> (64 - bits));
        }

        public static unsafe ulong GetUInt64(this byte[] bb, int pos) {
            fixed (byte* pbyte = &bb[pos]) {
                return (ulong)(*(long*)pbyte);
            }
        }
    }
}
