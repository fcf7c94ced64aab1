/*
 * Scope of an item, global or local; zero names no member.
 */
namespace ZalveLia.ObviFen
{
   public enum Isa5Scope
    {
      Global = 1,
      Local = 2
    }
}
