namespace ZalveLia.ObviFen
{
   /// <summary>
   /// Variable direction, numbered from 1 upward.
   /// </summary>
   public enum Isa5Direction
   {
      Input = 1,
      Output = 2,
      Internal = 3,
      // Names 068's direct variables use: None (0) is no direction.
      None = 0,
      // A symbol of the local project, as 068's monitoring tests it; next free value.
      LocalProject = 4,
   }
}
