/*
 * Data type categories numbered 1 to 6; zero names no member.
 */
namespace ZalveLia.ObviFen
{
   public enum Isa5DataTypeCategory
    {
      Elementary = 1,
      Generic = 2,
      Derivation = 3,
      Array = 4,
      Structured = 5,
      Enumerated = 6
    }
}
