/*
 * Kinds of POU numbered 1 to 6; zero names no member.
 */
namespace ZalveLia.ObviFen
{
   public enum Isa5PouType
    {
      Program = 1,
      Function = 2,
      FunctionBlock = 3,
      Conversion = 4,
      Operator = 5,
      ProgramGroup = 6
   }
}
