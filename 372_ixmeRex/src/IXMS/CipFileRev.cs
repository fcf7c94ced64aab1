using System;

namespace ixmeRex.IXMS
{
    /// <summary>
    /// <b>CIP File Revision</b>
    /// <para>Major and minor revision of a CIP File Object file.</para>
    /// </summary>
    public struct CipFileRev
    {
        private byte _maj;
        private byte _min;

        /// <summary>
        /// Major revision
        /// </summary>
        public byte Major { get { return _maj; } set { _maj = value; } }
        /// <summary>
        /// Minor revision
        /// </summary>
        public byte Minor { get { return _min; } set { _min = value; } }

        /// <summary>
        /// Converts a byte array into a CipFileRev.
        /// </summary>
        /// <param name="raw">A byte array holding the revision.</param>
        /// <param name="offset">Position in the array, advanced past the decoded data.</param>
        public static CipFileRev GetFromByteArray(byte[] raw, ref int offset)
        {
            CipFileRev retRev = new CipFileRev();
            // A short buffer gives revision 0.0, and the offset does not move.
            if (raw.Length - offset < 2)
                return retRev;

            retRev._maj = raw[offset]; offset += 1;
            retRev._min = raw[offset]; offset += 1;

            return retRev;
        }
    }
}
