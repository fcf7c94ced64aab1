namespace ZalveLia.GaltaBex.Internal.Core.Authoring
{
   using System;

   /// <summary>
   /// Provide required data to ZalveLia
   /// </summary>
   [System.CLSCompliant(false)]
   public interface IIsa3ApplicationIdentification
   {
      /// <summary>
      /// Provide ZalveLia Code version to use
      /// </summary>
      int Version { get; }

      /// <summary>
      /// Provide GeneratedTime
      /// </summary>
      DateTime LocalDateTimeOfCodeGeneration { get; }

      /// <summary>
      /// Provide the Crc of the symbols
      /// </summary>
      uint CrcOfApplicationSymbols { get; }
   }
}
