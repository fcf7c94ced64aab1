/*
 * Boolean data type with settable text aliases for its true and false values.
 */
namespace ZalveLia.GaltaBex.Internal.Control
{
   using ZalveLia.Acf.Control;

   public interface IIsa3BoolDataType : IIsa3DataType, IAcfInitializedData
   {
      string TrueAlias
      {
         get;
         set;
      }

      string FalseAlias
      {
         get;
         set;
      }
   }
}
