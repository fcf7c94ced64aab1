/*
 * Generic holder for two values of one type, default-constructed unless both are given.
 */
namespace PF755ProfileWizard
{
	public class Pair<T> where T : new()
	{
		public T First;
		public T Second;
		
		public Pair()
		{
			First = new T();
			Second = new T();
		}
		
		public Pair(T first, T second)
		{
			First = first;
			Second = second;
		}
	}
}
