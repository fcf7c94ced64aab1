using System;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace LORLEVEX.Utilities
{
	/// <summary>
	/// arguments validation helper class
	/// </summary>
	public static class Guard
	{
		[TargetedPatchingOptOut("Performance critical to inline across NGen image boundaries")]
		public static void ArgumentNotNull([ValidatedNotNull] object argumentValue, string argumentName)
		{
			// Throws ArgumentNullException carrying the name given, so callers must pass the
			// parameter's real name.
			if (argumentValue.IsNull()) { throw new ArgumentNullException(argumentName); }
		}

		/// <summary>
		/// so static checkers will recognize that guard validation has occurred
		/// </summary>
		private sealed class ValidatedNotNullAttribute : Attribute
		{
		}
	}
}
