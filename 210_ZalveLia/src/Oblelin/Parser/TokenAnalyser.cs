/*
 * Wraps one Token read from an int stream and reports how long a match of it is at a given text
 * offset. Only expression tokens are parsed. For other token types, or for a repeat of the last
 * offset, Parse returns the last stored length. When the shared static flag enables caching,
 * lengths are kept per offset in a ten-entry ring buffer that drops its oldest entry once full.
 * Init calls Reset, which clears the last offset, the length and the cache.
 */
using System;

namespace Oblelin.Parser
{
	#region class TokenAnalyser
	internal class TokenAnalyser : IndexedItem
	{
		public TokenAnalyser()
		{
			m_token = null;
			m_cache = new CTokenCache();
			Reset();
		}

		public void SetText(string sText, int nLength)
		{
			if (m_token != null) {
				m_token.SetText(sText, nLength);
			}
		}

		public int Parse(int nOffs)
		{
			// A null or non-expression token leaves the length at its last value, which is 0 after
			// Reset.
			if (m_token != null && m_token.GetEType() == ETokenType._EXPR_TOK && m_nLastParseOffs != nOffs) {
				if (m_bCacheEnabled) {
					m_nTokenLength = GetFromCache(nOffs);
					if (m_nTokenLength < 0) {
						m_nTokenLength = m_token.Parse(nOffs);
						AddToCache(nOffs, m_nTokenLength);
					}
				}
				else
				{
					m_nTokenLength = m_token.Parse(nOffs);
				}
				m_nLastParseOffs = nOffs;
			}

			return m_nTokenLength;
		}

		public void Reset()
		{
			m_nTokenLength = 0;
			m_nLastParseOffs = -1;
			m_cache.Clear();
		}

		public bool IsKeyword()
		{
			return m_token != null && m_token.IsKeyword;
		}

		public ETokenType GetEType()
		{
			if (m_token == null) {
				return ETokenType._NUL_TOK;
			}
			return m_token.GetEType();
		}

		public int Init(int[] pStream, int nStartPos)
		{
			int nPos = 0;

			// The first int is the item's Index. Token.Create reads the rest, and its result is
			// added as the number of ints consumed.
			Index = pStream[nStartPos];
			nPos ++;

			nPos += Token.Create(pStream, nStartPos + nPos, out m_token);
			Reset();

			return nPos;
		}

		public Token GetToken()
		{
			return m_token;
		}

		public void ClearTokenCache()
		{
			m_cache.Clear();
		}

		protected int GetFromCache(int nOffs)
		{
			return m_cache.GetFromCache(nOffs);
		}

		protected void AddToCache(int nOffs, int nTokenLength)
		{
			m_cache.AddToCache(nOffs, nTokenLength);
		}

		private Token m_token;
		private int m_nTokenLength;
		private int m_nLastParseOffs;
		private CTokenCache m_cache;
		/// <summary>
		/// Static, so it turns caching on or off for every analyser at once.
		/// </summary>
		public static bool m_bCacheEnabled = false;
	}
	#endregion

	#region class CTokenCacheItem
	internal class CTokenCacheItem
	{
		public CTokenCacheItem()
		{
			nOffs = -1;
			nTokenLength = 0;
		}

		public int nOffs;
		public int nTokenLength;
	}
	#endregion

	#region class CTokenCache
	internal class CTokenCache
	{
		public CTokenCache()
		{
			m_pBuf = new CTokenCacheItem[MAX_TOKEN_CACHE_SIZE];
			for (int i = 0; i < MAX_TOKEN_CACHE_SIZE; i++) {
				m_pBuf[i] = new CTokenCacheItem();
			}

			m_nStartPos = 0;
			m_nItemCount = 0;
			Clear();
		}

		public void Clear()
		{
			m_nStartPos = 0;
			m_nItemCount = 0;
		}

		public int GetFromCache(int nOffs)
		{
			int nTokenLength = -1;

			for (int i = 0; i < m_nItemCount; i++) {
				int nPos = m_nStartPos + i;
				// Entries are read from the oldest onward, wrapping at the end of the buffer. A
				// miss returns -1.
				if (nPos >= MAX_TOKEN_CACHE_SIZE) {
					nPos -= MAX_TOKEN_CACHE_SIZE;
				}

				CTokenCacheItem item = m_pBuf[nPos];
				if (item.nOffs == nOffs) {
					nTokenLength = item.nTokenLength;
					break;
				}
			}

			return nTokenLength;
		}

		public void AddToCache(int nOffs, int nTokenLength)
		{
			int nPos = m_nStartPos + m_nItemCount;

			if (nPos >= MAX_TOKEN_CACHE_SIZE) {
				nPos -= MAX_TOKEN_CACHE_SIZE;
			}

			CTokenCacheItem item = m_pBuf[nPos];
			item.nOffs = nOffs;
			item.nTokenLength = nTokenLength;

			// When the buffer is full, the new entry has overwritten the oldest one, so the start
			// moves on. For example, with start 0 and 10 items, the 11th entry goes into slot 0
			// and start becomes 1.
			if (m_nItemCount == MAX_TOKEN_CACHE_SIZE) {
				m_nStartPos ++;
				if (m_nStartPos == MAX_TOKEN_CACHE_SIZE) {
					m_nStartPos = 0;
				}
			}
			else {
				m_nItemCount ++;
			}
		}

		private const int MAX_TOKEN_CACHE_SIZE = 10;
		private CTokenCacheItem[] m_pBuf;
		private int m_nItemCount;
		private int m_nStartPos;
	}
	#endregion
}
