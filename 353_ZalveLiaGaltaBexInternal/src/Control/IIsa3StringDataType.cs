namespace ZalveLia.GaltaBex.Internal.Control
{
   using ZalveLia.Acf.Control;

   /// <summary>
   /// A string data type of the ZalveLia 3 target.
   /// </summary>
   public interface IIsa3StringDataType : IIsa3DataType, IAcfStringType
   {
   }
}
