namespace Oblelin.Parser
{
	#region class DfaCell
	/// <summary>
	/// One parser action; in GLR tables, further actions for the same token chain through m_pNext.
	/// </summary>
	internal class DfaCell
	{
		public enum ACTION
		{
			Error	= 0,
			Shift	= 1,
			Reduce	= 2,
			Accept	= 3
		};

		public struct SHIFT_INFO
		{
			public int nTargetState;		// Shift target state
		}

		public struct REDUCE_INFO
		{
			public int nRuleIndex;          // The associated uncompiled rule index (-1 := no rule)
			public int nProductionIndex;	// The associated production index (-1 := no production)
			public int nProductionLength;	// The length of the associated production
			/// <summary>
			/// The stream loader always sets this to null.
			/// </summary>
			public string psImage;			// only if psImage is a reserved word otherwise psImage will be null !
		}

		public DfaCell()
		{
			m_action = ACTION.Error;
			m_nTokenIndex = -1;
			m_nIndexInDfaRow = -1;
			// Initialised to a boxed 0, not null as in the other constructors.
			m_pDataSource = 0;
			m_bUseGlrFormat = false;

			m_pNext = null;
		}

		public DfaCell(DfaCell cell)
		{
			Copy(cell);
		}

		public DfaCell(int nTokenIndex, SHIFT_INFO shiftInfo)
		{
			m_nTokenIndex = nTokenIndex;
			m_action = ACTION.Shift;
			m_nIndexInDfaRow = -1;
			m_si = shiftInfo;
			m_pDataSource = null;
			m_bUseGlrFormat = false;

			m_pNext = null;
		}

		public DfaCell(int nTokenIndex, REDUCE_INFO reduceInfo) : this(nTokenIndex, reduceInfo, false)
		{
		}

		public DfaCell(int nTokenIndex, REDUCE_INFO reduceInfo, bool bAcceptAction)
		{
			m_nTokenIndex = nTokenIndex;
			m_nIndexInDfaRow = -1;
			m_action = (bAcceptAction ? ACTION.Accept : ACTION.Reduce);
			m_ri = reduceInfo;
			m_pDataSource = null;
			m_bUseGlrFormat = false;

			m_pNext = null;
		}

		public int GetTokenIndex()
		{
			return m_nTokenIndex;
		}

		public ACTION GetAction()
		{
			return m_action;
		}

		public SHIFT_INFO GetShiftInfo()
		{
			return m_si;
		}
		
		public REDUCE_INFO GetReduceInfo()
		{
			return m_ri;
		}

		public void UseGlrFormat(bool bUseGlrFormat)
		{
			m_bUseGlrFormat = bUseGlrFormat;
		}

		public virtual int Init(int[] pStream, int nStartPos)
		{
			int nPos = 0;

			// Each field takes one int of the stream; an Error cell reads no payload beyond the
			// action itself.
			m_action = (ACTION)pStream[nStartPos + nPos++];		// 4 byte : DfaCell.ACTION

			if (m_action == ACTION.Shift) {
				m_nTokenIndex = pStream[nStartPos + nPos++];	// 4 byte : token index
				this.m_si.nTargetState = pStream[nStartPos + nPos++];	// 4 byte : target state index
			}
			else if (m_action == ACTION.Reduce || m_action == ACTION.Accept) {
				m_nTokenIndex = pStream[nStartPos + nPos++];		// 4 byte : token index
				m_ri.nProductionIndex = pStream[nStartPos + nPos++];	// 4 byte : production index
				m_ri.nProductionLength = pStream[nStartPos + nPos++];	// 4 byte : production length
				m_ri.nRuleIndex = pStream[nStartPos + nPos++];			// 4 byte : rule index
				m_ri.psImage = null;
			}

			m_pNext = null;
			if (m_bUseGlrFormat) {
				// In GLR format each cell ends with a flag; a nonzero value means another cell
				// follows immediately, read recursively.
				int bContinue = pStream[nStartPos + nPos++];
				if (bContinue != 0) {
					m_pNext = new DfaCell();
					m_pNext.UseGlrFormat(m_bUseGlrFormat);
					nPos += m_pNext.Init(pStream, nStartPos + nPos);
				}
			}
			return nPos;
		}

		public int IndexInDfaRow
		{
			get{return m_nIndexInDfaRow;}
			// Passed down the whole GLR chain so that every alternative reports the same row
			// position.
			set
			{
				m_nIndexInDfaRow = value;
				if (m_pNext != null) {
					m_pNext.IndexInDfaRow = value;
				}
			}
		}

		public object DataSource
		{
			get{return m_pDataSource;}
			set{m_pDataSource = value;}
		}

		public void Copy(DfaCell source)
		{
			m_action = source.m_action;
			m_nTokenIndex = source.m_nTokenIndex;
			m_nIndexInDfaRow = source.m_nIndexInDfaRow;
			m_ri = source.m_ri;
			m_si = source.m_si;
			m_pDataSource = source.m_pDataSource;
			m_bUseGlrFormat = source.m_bUseGlrFormat;

			// The chain is deep-copied, while the data source is shared.
			m_pNext = (source.m_pNext != null) ? new DfaCell(source.m_pNext) : null;
		}

		protected ACTION m_action;
		// either ...
		protected int m_nTokenIndex;
		// ...or
		protected REDUCE_INFO m_ri;
		protected SHIFT_INFO m_si;

		protected object m_pDataSource;			// user data

		private int m_nIndexInDfaRow;		// value only makes sense when called within a 'DfaRow' class context => see 'DfaRow::Init()' method
		private bool m_bUseGlrFormat;		// set to true by calling method if GLR table should be interpreted else set to false by default
		public DfaCell m_pNext;				// GLR specific: use 'm_nTokenIndex' to see which token results in the reduce / shift operation to state 'm_pNext'
	}
	#endregion
}
