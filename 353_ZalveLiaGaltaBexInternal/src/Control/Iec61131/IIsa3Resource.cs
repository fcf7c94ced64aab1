/*
 * IEC 61131 resource that also exposes I/O numbering info, namely its first slot and first channel
 * numbers.
 */
namespace ZalveLia.GaltaBex.Internal.Control.Iec61131
{
   using ZalveLia.Acf.Control.Iec61131;
   using ZalveLia.GaltaBex.Internal.Control.Network;

   [System.CLSCompliant(false)]
   public interface IIsa3Resource : IAcf61131Resource
   {
      IIsa3IoNumberingInfo IoNumberingInfo { get; }
   }
}
