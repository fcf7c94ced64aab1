namespace Oblelin.Parser
{
    public class TextPos
    {
        // construction & destruction -----------------
        public TextPos()
        {
            nOffs = 0;
            nLine = 0;
            nCol = 0;
        }

        public TextPos(TextPos pos)
        {
            Copy(pos);
        }

        /// <summary>
        /// This overload takes a TextPos and does not override object.Equals, so collections and
        /// object-typed comparisons still compare references.
        /// </summary>
        public bool Equals(TextPos right)
        {
            return ((nOffs == right.nOffs) && (nLine == right.nLine) && (nCol == right.nCol));
        }

        public void SetToZero()
        {
            nOffs = 0;
            nLine = 0;
            nCol = 0;
        }

        public void Copy(TextPos source)
        {
            nOffs = source.nOffs;
            nLine = source.nLine;
            nCol = source.nCol;
        }

        //--------------------------------------------------------
        // Fields:
        //--------------------------------------------------------
        public int nOffs;
        public int nLine;
        public int nCol;
    }
}
