/*
 * Wraps a non-null string whose byte form and parsing are left to DpiParsing's StringN routines.
 */
using System;

namespace LORLEVEX.Utilities.Message
{
	public class DpiByteCreateStringNPart : IDpiByteCreatePart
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

		public DpiByteCreateStringNPart(string data)
		{
			Guard.ArgumentNotNull(data, "data");
			this.m_string = data;
		}

		public Response<byte[]> TryGetByteData()
		{
			return new Response<byte[]>(DpiParsing.GetBytesForStringN(this.String), DateTime.MinValue);
		}

		/// <summary>
		/// String is replaced only on success; startIndex moves as TryGetStringN leaves it.
		/// </summary>
		public Result TryParse(byte[] data, ref int startIndex)
		{
			Guard.ArgumentNotNull(data, "data");
			string @string;
			Result result = DpiParsing.TryGetStringN(data, ref startIndex, out @string);
			if (result.IsSuccess())
			{
				this.String = @string;
			}
			return result;
		}
	}
}
