/*
 * Describes an analog data type carrying settable conversion table and precision indexes.
 */
namespace ZalveLia.GaltaBex.Internal.Control
{
   using ZalveLia.Acf.Control;

   public interface IIsa3AnalogDataType : IIsa3DataType, IAcfInitializedData
   {
      int ConversionTableIndex
      {
         get;
         set;
      }

      int PrecisionIndex
      {
         get;
         set;
      }
   }
}
