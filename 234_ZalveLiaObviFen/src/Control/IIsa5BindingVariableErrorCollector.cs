/*
 * An element that exposes a collection of binding variable errors.
 */
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.Control
{
  public interface IIsa5BindingVariableErrorCollector : IAcfElement
   {
      IAcfCollection<IIsa5BindingVariableError> BindingVariableErrors { get; }
   }
}
