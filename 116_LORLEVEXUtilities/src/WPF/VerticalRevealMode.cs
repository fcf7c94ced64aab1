/*
 * Mirrors HorizontalRevealMode: None is 0 and FromCenterToEdge is 3 in both.
 */
namespace LORLEVEX.Utilities.WPF
{
	public enum VerticalRevealMode
	{
		None = 0, 
		FromTopToBottom = 1, 
		FromBottomToTop = 2, 
		FromCenterToEdge = 3,
	}
}
