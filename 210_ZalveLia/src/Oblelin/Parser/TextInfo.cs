/*
 * Two span types: STextInfo holds a plain start offset and length, while TextInfo holds a TextPos
 * start (offset, line and column) plus a length. TextInfo keeps its own TextPos object, because
 * its constructors copy any given position and Copy writes into the existing one.
 */
namespace Oblelin.Parser
{
	#region class STextInfo
	internal class STextInfo
	{
		public STextInfo()
		{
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

		public int nStartPos;
		public int nLength;
	}
	#endregion

	#region class TextInfo
	public class TextInfo
	{
		public TextInfo()
		{
			startPos = new TextPos();
			Reset();
		}

		public TextInfo(TextInfo ti)
		{
			startPos = new TextPos(ti.startPos);
			nLength = ti.nLength;
		}

		public TextInfo(TextPos pos, int nLen)
		{
			startPos = new TextPos(pos);
			nLength = nLen;
		}

		public TextInfo(int nOffs, int nLine, int nCol, int nLen)
		{
			startPos = new TextPos();
			Init(nOffs, nLine, nCol, nLen);
		}

		public void Init(int nOffs, int nLine, int nCol, int nLen)
		{
			startPos.nOffs = nOffs;
			startPos.nLine = nLine;
			startPos.nCol = nCol;
			nLength = nLen;
		}

		public void Reset()
		{
			// A fresh TextPos is all zeros, but a reset span marks every coordinate as -1.
			startPos.nOffs = -1;
			startPos.nLine = -1;
			startPos.nCol = -1;
			nLength = 0;
		}

		public void Copy(TextInfo source)
		{
			startPos.Copy(source.startPos);
			nLength = source.nLength;
		}

		public TextPos startPos;
		public int nLength;
	}
	#endregion
}
