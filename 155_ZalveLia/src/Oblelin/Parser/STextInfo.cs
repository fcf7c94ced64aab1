/*
 * Holds a token's start offset and length in the text, as the lexer and parser pass them around.
 * Instances are mutable and are copied field by field through Init, Copy or the copy constructor.
 */
namespace Oblelin.Parser
{
    class STextInfo
    {
        // construction & destruction -----------------
        public STextInfo()
        {
            // A default instance sits at offset 0 with length 0, the same state Reset restores.
            Reset();
        }

        public STextInfo(int nPos, int nLen)
        {
            Init(nPos, nLen);
        }

        public STextInfo(STextInfo ti)
        {
            Init(ti.nStartPos, ti.nLength);
        }

        public void Init(int nPos, int nLen)
        {
            nStartPos = nPos;
            nLength = nLen;
        }

        public void Reset()
        {
            nStartPos = 0;
            nLength = 0;
        }

        public void Copy(STextInfo source)
        {
            nStartPos = source.nStartPos;
            nLength = source.nLength;
        }

        //--------------------------------------------------------
        // Fields:
        //--------------------------------------------------------
        public int nStartPos;
        public int nLength;
    }
}
