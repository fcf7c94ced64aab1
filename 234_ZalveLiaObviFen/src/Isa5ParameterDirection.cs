namespace ZalveLia.ObviFen
{
   /// <summary>
   /// These numbers do not give display order; that comes from the ordering list.
   /// </summary>
   public enum Isa5ParameterDirection
   {
      Input = 1,
      Hidden = 2,
      Output = 3,
      Local = 4,
      EventInput = 5,
      EventOutput = 6,
      Init = 7,
      Init0 = 8,
      // None (0) is no direction; a retained parameter has none above, so the next free value is taken (068).
      None = 0,
      Retain = 9
   }
}
