namespace ZalveLia.ObviFen
{
   /// <summary>
   /// Programming language of a POU; 0 means none is set.
   /// </summary>
   public enum Isa5Language
   {
      None = 0,
      SFC = 1,
      ST = 2,
      IL = 3,
      LD = 4,
      FBD = 5,
      C = 6,
      FC = 7
   }
}
