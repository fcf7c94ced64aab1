/*
 * Read-only first slot and first channel numbers used for I/O numbering.
 */
namespace ZalveLia.GaltaBex.Internal.Control.Network
{
   [System.CLSCompliant(false)]
   public interface IIsa3IoNumberingInfo
   {
      uint FirstSlotNumber { get; }
      uint FirstChannelNumber { get; }
   }
}
