namespace ZalveLia.GaltaBex.Internal.Control
{
   using System.Collections.Generic;
   using ZalveLia.Acf.Control;
   using ZalveLia.Acf.Core.Authoring;

   /// <summary>
   /// Common base for plain and direct variables, including channels and Modbus address.
   /// </summary>
   public interface IIsa3VariableBase : IAcfVariable, IAcfVerifiablePart, IAcfCategoryProvider
   {
      /// <summary>
      /// Liste de toutes les varaibles directes reliées à cette varable
      /// </summary>
      IEnumerable<IAcfPartialDirectVariable> Channels { get; }

      /// <summary>
      /// Description of the Modbus's address
      /// </summary>
      int ModbusAddress { get; set; }
   }
}
