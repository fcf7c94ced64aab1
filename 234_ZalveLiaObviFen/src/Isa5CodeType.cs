namespace ZalveLia.ObviFen
{
   /// <summary>
   /// Kind of generated code; numbering starts at 1.
   /// </summary>
   public enum Isa5CodeType
   {
     TicCode = 1,
     StructuredCSourceCode = 2,
     // No code at all (068's resources).
     NoCode = 0,
   }
}
