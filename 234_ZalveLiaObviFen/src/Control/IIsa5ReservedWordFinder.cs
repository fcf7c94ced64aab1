/*
 * Declares a single check of whether a given name is a reserved word.
 */
namespace ZalveLia.ObviFen.Control
{
	public interface IIsa5ReservedWordFinder
	{
		bool IsReservedWord(string name);
	}
}
