/*
 * Mutable text coordinate made of offset, line and column. Equals here takes a TextPos and
 * compares all three fields; it overloads object.Equals rather than overriding it.
 */
namespace Oblelin.Parser
{
	#region class TextPos
	public class TextPos
	{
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

		public bool Equals(TextPos right)
		{
			return (nOffs == right.nOffs && nLine == right.nLine && nCol == right.nCol);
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

		public int nOffs;
		public int nLine;
		public int nCol;
	}
	#endregion
}
