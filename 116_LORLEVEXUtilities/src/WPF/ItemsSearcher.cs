/*
 * Handler signature that takes a sender and ItemsSearcherEventArgs and returns nothing.
 */
namespace LORLEVEX.Utilities.WPF
{
	public delegate void ItemsSearcherEventHandler(object sender, ItemsSearcherEventArgs args);
}
