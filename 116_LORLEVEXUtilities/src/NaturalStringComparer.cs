/*
 * Orders strings the way people read them by cutting each into tokens and comparing the tokens
 * pairwise. NaturalEnumerator produces the tokens: a whitespace run, a run of the culture's native
 * digits parsed as a decimal, a currency, number or percent decimal separator, or any other single
 * character. Compare steps two enumerators together and returns at the first differing kind,
 * number or text. A whitespace difference counts only if nothing else differs, and length breaks
 * the last tie.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace LORLEVEX.Utilities
{
	/// <summary>
	/// Compares strings using natural ordering, the way humans expect. Correctly
	/// compares things like 2x and 10x [A -gt B]
	/// </summary>
	public class NaturalStringComparer : IComparer<string>, System.Collections.IComparer
	{
		private CultureInfo m_culture;

		/// <summary>
		/// Create an instance using the thread's local culture.  This can normally
		/// be shared
		/// </summary>
		public static NaturalStringComparer UiCultureInstance { get; private set; }

		/// <summary>
		/// Create an instance using the invariant culture
		/// </summary>
		public static NaturalStringComparer InvariantInstance { get; private set; }

		/// <summary>
		/// The member order is the sort order between kinds. When two tokens differ in kind,
		/// Compare subtracts these values, so a number sorts before a separator, a separator before
		/// other text, and text before whitespace.
		/// </summary>
		private enum ComparePart { Number, CurrencyPoint, NumericPoint, PercentPoint, String, Whitespace };

		static NaturalStringComparer()
		{
			UiCultureInstance = new NaturalStringComparer(System.Globalization.CultureInfo.CurrentUICulture);
			InvariantInstance = new NaturalStringComparer(System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Creates a reusable instance
		/// </summary>
		/// <param name="culture"></param>
		[System.Diagnostics.DebuggerStepThrough]
		public NaturalStringComparer(CultureInfo culture)
		{
			if (culture == null)
			{
				throw new ArgumentNullException("culture");
			}
			m_culture = culture;
		}

		/// <summary>
		/// Performs a natural comparison between two strings
		/// </summary>
		/// <param name="leftText"></param>
		/// <param name="rightText"></param>
		/// <returns>
		/// A number less than zero means left is less than right.
		/// A zero means both are equal.
		/// A number greater than zero means left is greater than right.
		/// </returns>
		public int Compare(string leftText, string rightText)
		{
			// A null string sorts before any non-null one, and two nulls are equal.
			if (leftText == null)
			{
				if (rightText != null)
				{
					return -1;
				}
				return 0;
			}
			else if (rightText == null)
			{
				return 1;
			}
			NaturalEnumerator leftNE = new NaturalEnumerator(leftText, m_culture);
			NaturalEnumerator rightNE = new NaturalEnumerator(rightText, m_culture);

			int result;
			int whitespaceResult = 0;
			// The && stops at the shorter token list without advancing the other side. Example:
			// "file2" against "file10" matches f, i, l, e as one-character tokens, then compares
			// the numbers 2 and 10, so the result is negative.
			while (leftNE.MoveNext() && rightNE.MoveNext())
			{
				if (leftNE.WhatFound != rightNE.WhatFound)
				{
					return ((int)leftNE.WhatFound - (int)rightNE.WhatFound);
				}
				if (leftNE.WhatFound == ComparePart.Number)
				{
					result = leftNE.Digit.CompareTo(rightNE.Digit);
					if (result != 0)
					{
						return result;
					}
				}
				else if (leftNE.WhatFound == ComparePart.String)
				{
					result = String.Compare(leftNE.Current, rightNE.Current, false, m_culture);
					if (result != 0)
					{
						return result;
					}
				}
				else if ((leftNE.WhatFound == ComparePart.Whitespace) && (whitespaceResult == 0))
				{
					// Only the first whitespace difference is kept, and it is returned only if
					// every other token compared equal.
					whitespaceResult = String.Compare(leftNE.Current, rightNE.Current, false, m_culture);
				}
			}
			if (whitespaceResult != 0)
			{
				return whitespaceResult;
			}
			// Tie-break on length: "01" and "1" both yield the number 1, then 2 minus 1 puts "01"
			// after "1"; likewise "a" sorts before "ab".
			return leftText.Length - rightText.Length;
		}
		int System.Collections.IComparer.Compare(object x, object y)
		{
			// Objects that are not strings become null through the cast and so sort as nulls.
			return Compare(x as string, y as string);
		}

		/// <summary>
		/// Enumerator that breaks up where it looks numbers are found
		/// </summary>
		private class NaturalEnumerator : IEnumerator<string>, IDisposable, System.Collections.IEnumerator
		{
			private string m_value;
			private int m_index = 0;
			private string[] m_numericParts;
			private CultureInfo m_culture;

			public ComparePart WhatFound { get; private set; }
			public decimal Digit { get; private set; }

			private StringBuilder m_subPart = new StringBuilder(30);

			public NaturalEnumerator(string value, CultureInfo culture)
			{
				m_value = value;
				m_culture = culture;
				m_numericParts = culture.NumberFormat.NativeDigits;
			}

			public string Current
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return m_subPart.ToString(); }
			}

			[System.Diagnostics.DebuggerStepThrough]
			public void Dispose() { }

			object System.Collections.IEnumerator.Current
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return m_subPart.ToString(); }
			}

			/// <summary>
			/// Each call consumes one token and sets WhatFound, plus Digit for numbers. Whitespace
			/// is tried first, then digits, then the three separators, and otherwise one character.
			/// </summary>
			public bool MoveNext()
			{
				if (m_index == m_value.Length)
				{
					return false;
				}
				WhatFound = ComparePart.String;
				bool whiteSpaceStarted = false;
				m_subPart.Length = 0;
				int whereAt = m_index;
				while (m_index < m_value.Length)
				{
					if (!Char.IsWhiteSpace(m_value[m_index]))
					{
						break;
					}
					whiteSpaceStarted = true;
					WhatFound = ComparePart.Whitespace;
					m_subPart.Append(m_value[m_index]);
					m_index++;
				}
				if (!whiteSpaceStarted)
				{
					string ch;
					while (m_index < m_value.Length)
					{
						if ((ch = IsDigit(m_value, m_index)) == null)
						{
							break;
						}
						// Ends the digit run once more than 28 characters are buffered, keeping it
						// near what decimal can hold; the remaining digits start the next token.
						if (m_subPart.Length > 28)
						{
							break;
						}
						WhatFound = ComparePart.Number;
						m_subPart.Append(ch);
						m_index += ch.Length;
					}
				}
				if (WhatFound == ComparePart.Whitespace)
				{
					return true;
				}
				if (WhatFound == ComparePart.Number)
				{
					decimal decValue;
					if (decimal.TryParse(m_subPart.ToString(), out decValue))
					{
						Digit = decValue;
						return true;
					}
					WhatFound = ComparePart.String;
					// If the digits don't parse, the index rewinds to the token's start and the
					// code falls through to the separator and single-character branches.
					m_index = whereAt;
				}
				// Separators are tried in currency, number, percent order, so if a culture uses
				// the same text for more than one, the earlier kind wins.
				var token = m_culture.NumberFormat.CurrencyDecimalSeparator;
				if (StartsWithAtPoint(m_value, token, m_index))
				{
					m_subPart.Append(token);
					WhatFound = ComparePart.CurrencyPoint;
					m_index += token.Length;
					return true;
				}
				token = m_culture.NumberFormat.NumberDecimalSeparator;
				if (StartsWithAtPoint(m_value, token, m_index))
				{
					m_subPart.Append(token);
					WhatFound = ComparePart.NumericPoint;
					m_index += token.Length;
					return true;
				}
				token = m_culture.NumberFormat.PercentDecimalSeparator;
				if (StartsWithAtPoint(m_value, token, m_index))
				{
					m_subPart.Append(token);
					WhatFound = ComparePart.PercentPoint;
					m_index += token.Length;
					return true;
				}
				WhatFound = ComparePart.String;
				m_subPart.Append(m_value[m_index]);
				m_index++;
				return true;

			}
			/// <summary>
			/// Returns the first native digit string found at index, or null; the caller advances
			/// by its length.
			/// </summary>
			private string IsDigit(string s, int index)
			{
				foreach (var ch in m_numericParts)
				{
					if (StartsWithAtPoint(s, ch, index))
					{
						return ch;
					}
				}
				return null;
			}
			public void Reset()
			{
				m_index = 0;
				m_subPart.Length = 0;
			}

			/// <summary>
			/// True only if all of value appears at searchIndex; if the searched string ends first,
			/// valueIndex stays short and the result is false.
			/// </summary>
			private bool StartsWithAtPoint(string searching, string value, int searchIndex)
			{
				int valueIndex = 0;
				for (; (searchIndex < searching.Length) && (valueIndex < value.Length); searchIndex++, valueIndex++)
				{
					if (searching[searchIndex] != value[valueIndex])
					{
						return false;
					}
				}
				return (valueIndex == value.Length);
			}
		}
	}
}
