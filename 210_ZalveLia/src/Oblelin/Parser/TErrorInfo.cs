using System;

namespace Oblelin.Parser
{
	#region class TErrorInfo
	/// <summary>
	/// Details of a parse error: its kind, position, the offending token, and look-ahead tokens.
	/// </summary>
	public class TErrorInfo
	{
		public TErrorInfo()
		{
			errorType = ErrType.MISSING_TOKEN;
			errorPos = new TextPos();
			errorTokenInfo = new TextInfo();
			nStackPopUpCounter = 0;

			anLookAheadTokenIndices = new int[0];
		}

		public void Copy(TErrorInfo ei)
		{
			errorType = ei.errorType;
			errorPos.Copy(ei.errorPos);
			errorTokenInfo.Copy(ei.errorTokenInfo);
			nStackPopUpCounter = ei.nStackPopUpCounter;
			// CopyTo needs this array to be at least as long as the source, so it is sized
			// to match the source first.
			anLookAheadTokenIndices = new int[ei.anLookAheadTokenIndices.Length];
			ei.anLookAheadTokenIndices.CopyTo(anLookAheadTokenIndices, 0);
		}

		public enum ErrType
		{
			MISSING_TOKEN=0,
			CONFLICTING_TOKENS=1,
			INCOMPLETE_TOKEN=2
		} 

		public ErrType errorType;

		// new error information (08/2007)
		public TextPos errorPos;					// error position
		public TextInfo errorTokenInfo;				// token information about the error token
		public int nStackPopUpCounter;				// error attributes depend on the stack pop-up counter

		public int[] anLookAheadTokenIndices;		// two look-ahead tokens => available for BOTH error types !
	}
	#endregion
}
