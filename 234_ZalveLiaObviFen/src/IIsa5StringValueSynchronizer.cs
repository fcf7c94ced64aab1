/*
 * Declares a single call that synchronizes an object's string value.
 */
namespace ZalveLia.ObviFen
{
   public interface IIsa5StringValueSynchronizer
   {
	void SynchronizeStringValue();
   }
}
