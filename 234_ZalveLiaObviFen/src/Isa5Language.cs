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
      FC = 7,
      // The languages below are those that 068's body documents and help links name; no file
      // gives their values, so the next free ones are taken.
      CFC = 8,
      SB = 9,
      FFB = 10,
   }
}
