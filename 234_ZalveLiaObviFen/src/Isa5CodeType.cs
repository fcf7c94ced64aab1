namespace ZalveLia.ObviFen
{
   /// <summary>
   /// Kind of generated code; numbering starts at 1.
   /// </summary>
   public enum Isa5CodeType
   {
     TicCode = 1,
     StructuredCSourceCode = 2
   }
}
