/*
 * Source kinds query, table or test, numbered 1 to 3.
 */
namespace ZalveLia.ObviFen
{
   public enum Isa5SourceType
    {
      Query = 1,
      Table = 2,
      Test = 3
    }
}
