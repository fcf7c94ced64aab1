/*
 * Declares an empty public class with no members or behavior.
 */
namespace PF70ECStartupWizard
{
	public class Description
	{
	}
}
