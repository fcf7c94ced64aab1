using ZalveLia.Acf;

namespace ZalveLia.ObviFen.Control
{
   /// <summary>
   /// An elment that can return a list of binding variables.
   /// </summary>
   public interface IIsa5BindingVariableCollectionProvider : IAcfServiceProviderElement
   {
      /// <summary>
      /// Binding variables.
      /// </summary>
      IAcfCollection<IIsa5VariableView> BindingVariables { get; }
   }
}
