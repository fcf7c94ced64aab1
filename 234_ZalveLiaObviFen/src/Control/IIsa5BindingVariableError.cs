/*
 * A variable view that also names the network a binding variable error belongs to.
 */
using ZalveLia.Acf.Control.Network;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.Control
{
  public interface IIsa5BindingVariableError : IIsa5VariableView
   {
      IAcfNetwork Network { get; set; }

      string NetworkName { get; }
   }
}
