namespace ZalveLia.ObviFen
{
   /// <summary>
   /// Variable direction, numbered from 1 upward.
   /// </summary>
   public enum Isa5Direction
   {
      Input = 1,
      Output = 2,
      Internal = 3
   }
}
