namespace ZalveLia.ObviFen
{
   /// <summary>
   /// Where a function is defined; values start at 1, so 0 is not a member.
   /// </summary>
   public enum Isa5FunctionLocalization
   {
      Sys = 1,
      LibC = 2,
      Lib = 3,
      Prj = 4,
      Std = 5,
      // 068's XML import: no localization (0).
      FunctionLocalizationNone = 0
   }
}
