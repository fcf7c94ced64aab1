/*
 * Read and write attribute values numbered 1 to 3; zero names none.
 */
namespace ZalveLia.ObviFen
{
   public enum Isa5Attribute
    {
      ReadOnly = 1,
      WriteOnly = 2,
      ReadWrite = 3
    }
}
