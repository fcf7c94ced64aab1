namespace ZalveLia.ObviFen
{
   /// <summary>
   /// Variable kind, numbered from 1.
   /// </summary>
   public enum Isa5VariableTypeModifier
    {
      Variable = 1,
      POUInstance  = 2,
      SystemVariable = 3,
      DirectVariable = 4,
      // No modifier set (068's parameters).
      None = 0,
    }
}
