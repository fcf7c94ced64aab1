namespace ZalveLia.GaltaBex.Internal.Control
{
   using ZalveLia.Acf.Control;

   /// <summary>
   /// An elementary (standard) data type of the ZalveLia 3 target.
   /// </summary>
   public interface IIsa3ElementaryDataType : IIsa3DataType, IAcfElementaryType
   {
   }
}
