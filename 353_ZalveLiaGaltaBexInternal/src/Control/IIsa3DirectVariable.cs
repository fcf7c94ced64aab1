namespace ZalveLia.GaltaBex.Internal.Control
{
   using ZalveLia.Acf.Control;

   /// <summary>
   /// Direct variable whose I/O number gives its slot, optional board and channel.
   /// </summary>
   [System.CLSCompliant(false)]
   public interface IIsa3DirectVariable : IIsa3VariableBase, IAcfDirectVariable
   {
      /// <summary>
      /// Determine si la variable provient d'un équipement complexe, 
      /// à partir de son numéro d'E/S.
      /// </summary>
      bool IsComplexEquipment();

      /// <summary>
      /// Renvoi le numéro de slot associé à la variable
      /// </summary>
      uint GetSlotNumber();

      /// <summary>
      /// Renvoi le numéro de carte optionnelle associé à la variable
      /// </summary>
      uint GetOptionalBoardNumber();

      /// <summary>
      /// Renvoi le numéro de canal associé à la variable
      /// </summary>
      uint GetChannelNumber();
   }
}
