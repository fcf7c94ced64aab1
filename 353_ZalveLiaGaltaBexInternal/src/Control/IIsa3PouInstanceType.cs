namespace ZalveLia.GaltaBex.Internal.Control
{
   using ZalveLia.Acf.Control;

   /// <summary>
   /// The instance type of a function block of the ZalveLia 3 target.
   /// </summary>
   public interface IIsa3PouInstanceType : IIsa3DataType, IAcfPouInstanceType
   {
   }
}
