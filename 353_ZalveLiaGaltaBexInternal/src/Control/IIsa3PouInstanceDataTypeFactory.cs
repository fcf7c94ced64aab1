/*
 * Part factory that builds POU instance data types from a function block POU or from a name.
 */
namespace ZalveLia.GaltaBex.Internal.Control
{
   using ZalveLia.Acf;
   using ZalveLia.Acf.Control;

   public interface IIsa3PouInstanceDataTypeFactory : IAcfPartFactory
   {
      IIsa3PouInstanceType CreatePouInstanceDataType(IAcfPou functionBlock);

      IIsa3PouInstanceType CreatePouInstanceDataType(string functionBlockName);
   }
}
