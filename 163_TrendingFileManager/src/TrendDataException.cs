using System;

namespace Trending.FileManager
{
	/// <summary>
	/// Represents errors when collecting trend data 
	/// </summary>
	public class TrendDataException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TrendDataException"/> class.
		/// </summary>
		public TrendDataException()
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TrendDataException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public TrendDataException(string message)
			: base(message)
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TrendDataException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public TrendDataException(string message, Exception innerException)
			: base(message, innerException)
		{

		}
	}
}
