using System;

namespace ZalveLia.Acf.Control.Imperative
{
	/// <summary>
	/// Malformed iec61131 was tried to be parsed
	/// </summary>
	public class AcfMalformedExpressionException : Exception
	{
		public AcfMalformedExpressionException()
		{
		}

		public AcfMalformedExpressionException(String message)
			: base(message)
		{
		}

		/// <summary>
		/// Keeps the underlying parse failure as the inner exception.
		/// </summary>
		public AcfMalformedExpressionException(String message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
