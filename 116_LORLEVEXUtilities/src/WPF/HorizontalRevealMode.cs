/*
 * None is 0 and is therefore the default; the three reveal directions are 1 to 3.
 */
namespace LORLEVEX.Utilities.WPF
{
	public enum HorizontalRevealMode
	{
		None = 0,
		FromLeftToRight = 1,
		FromRightToLeft = 2,
		FromCenterToEdge = 3
	}
}
