/*
 * Orders byte arrays of equal length lexicographically, comparing each byte as an unsigned value,
 * and throws when either array is null or the lengths differ; the shared Instance can be reused.
 */
using System;
using System.Collections.Generic;

namespace SELDALOR.AstCompare.Utility {
    internal class ByteArrayComparer : System.Collections.Generic.IComparer<byte[]> {
        public int Compare(byte[] x, byte[] y) {
            if (x == null || y == null || x.Length != y.Length) {
                throw new System.Exception("Arrays must have equal length for comparison.");
            }
            // The first differing byte decides the result: {1,5} against {1,3} returns 1 at index
            // 1, and arrays with no difference give 0.
            for (var i = 0; i < x.Length; i++) {
                if (x[i] > y[i]) {
                    return 1;
                } else if (x[i] < y[i]) {
                    return -1;
                }
            }
            return 0;
        }
        public static readonly ByteArrayComparer Instance = new ByteArrayComparer();
    }
}
