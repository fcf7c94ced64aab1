/*
 * Holds a fixed-width string of Length bytes encoded with OtherEncoding.WestEurope; the width is
 * set only at construction.
 */
using System;
using System.Text;

namespace LORLEVEX.Utilities.Message
{
	public class DpiByteCreateStringPart : IDpiByteCreatePart
	{
		private string m_string;

		public string String
		{
			get
			{
				return this.m_string;
			}
			set
			{
				Guard.ArgumentNotNull(value, "value");
				this.m_string = value;
			}
		}

		public byte Length
		{
			get;
			private set;
		}

		public DpiByteCreateStringPart(byte length)
		{
			this.m_string = string.Empty;
			this.Length = length;
		}

		public DpiByteCreateStringPart(string data, byte length)
		{
			Guard.ArgumentNotNull(data, "data");
			this.m_string = data;
			this.Length = length;
		}

		/// <summary>
		/// The width is the string length cast to byte, so a 300-character string gets width 44.
		/// </summary>
		public DpiByteCreateStringPart(string data)
		{
			Guard.ArgumentNotNull(data, "data");
			this.m_string = data;
			this.Length = (byte)data.Length;
		}

		/// <summary>
		/// Longer strings are cut and shorter ones padded with spaces, so with Length 5 "ab" gains
		/// three spaces and "abcdefg" becomes "abcde".
		/// </summary>
		public Response<byte[]> TryGetByteData()
		{
			string text = this.String;
			if (text.Length > (int)this.Length)
			{
				text = text.Substring(0, (int)this.Length);
			}
			else
			{
				if (text.Length < (int)this.Length)
				{
					text = text.PadRight((int)this.Length);
				}
			}
			return new Response<byte[]>(OtherEncoding.WestEurope.GetBytes(text), DateTime.MinValue);
		}

		/// <summary>
		/// Reads exactly Length bytes without trimming, so padding spaces stay in String.
		/// </summary>
		public Result TryParse(byte[] data, ref int startIndex)
		{
			Guard.ArgumentNotNull(data, "data");
			Result result = DpiParsing.VerifyMinSize(data, startIndex, (int)this.Length);
			Result result2;
			if (!result.IsSuccess())
			{
				result2 = result;
			}
			else
			{
				this.String = OtherEncoding.WestEurope.GetString(data, startIndex, (int)this.Length);
				startIndex += (int)this.Length;
				result2 = Result.GetSuccessResult();
			}
			return result2;
		}
	}
}
