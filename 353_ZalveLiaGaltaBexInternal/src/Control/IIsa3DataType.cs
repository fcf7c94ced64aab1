namespace ZalveLia.GaltaBex.Internal.Control
{
   using ZalveLia.Acf.Control;

   /// <summary>
   /// A data type of the ZalveLia 3 target.
   /// </summary>
   public interface IIsa3DataType : IAcfDataType
   {
   }
}
