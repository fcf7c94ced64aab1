namespace ZalveLia.GaltaBex.Internal.Control.Iec61131
{
   using ZalveLia.Acf.Control.Iec61131;

   /// <summary>
   /// A ZalveLia 3 configuration (the unit the compiler identifies).
   /// </summary>
   public interface IIsa3Configuration : IAcfConfiguration
   {
   }
}
