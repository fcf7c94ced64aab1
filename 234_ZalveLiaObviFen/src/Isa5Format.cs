/*
 * Value display formats numbered 1 to 8, stored as int; zero names none.
 */
namespace ZalveLia.ObviFen
{
   public enum Isa5Format : int
   {
      Word = 1,
      WordHexa = 2,
      Long = 3,
      LongHexa = 4,
      Boolean = 5,
      Character = 6,
      String = 7,
      Float = 8
   }
}
