/*
 * An element that carries one settable code type value.
 */
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.Control
{
   public interface IIsa5CodeType: IAcfElement
  {
    Isa5CodeType CodeType { get; set; }
  }
}
