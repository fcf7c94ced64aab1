/*
 * Exception carrying a binding trace message as its text.
 */
using System;

namespace LORLEVEX.Utilities.WPF
{
	public class BindingExpressionException : Exception
	{
		public BindingExpressionException(string message)
			: base(message)
		{
		}
	}
}
