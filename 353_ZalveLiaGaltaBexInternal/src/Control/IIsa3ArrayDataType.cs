/*
 * Array data type contract that exposes its read-only element count as Length.
 */
namespace ZalveLia.GaltaBex.Internal.Control
{
   using ZalveLia.Acf.Control;

   public interface IIsa3ArrayDataType : IIsa3DataType, IAcfArrayType, IAcfInitializedData
   {
      int Length
      {
         get;
      }
   }
}
