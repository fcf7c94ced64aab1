/*
 * An ordered element that holds one settable simple I/O device.
 */
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.Control
{
   public interface IIsa5BoardList : IIsa5OrderedElement
   {
      IIsa5IODevice SimpleIODevice { get; set; }
   }
}
