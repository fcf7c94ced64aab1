/*
 * Two severities; Error is 0, so it is the enum's default value.
 */
namespace LORLEVEX.Utilities.WPF
{
	public enum ErrorType
	{
		Error = 0,
		Warning = 1
	}
}
