namespace ZalveLia.GaltaBex.Internal.Control
{
   using ZalveLia.Acf;
   using ZalveLia.Acf.Control;
   using ZalveLia.Acf.Core.Authoring;

   /// <summary>
   /// Variable that can carry a conversion function and a unit.
   /// </summary>
   public interface IIsa3Variable : IIsa3VariableBase, IAcfVerifiablePart, IAcfCategoryProvider
   {
      /// <summary>
      /// Nom de la fonction de conversion associée à la variable
      /// </summary>
      IAcfPouDefinition ConversionFunction { get; set; }

      /// <summary>
      /// Applies the given conversion definition to this variable.
      /// </summary>
      void ApplyConversion(IAcfPouDefinition conversion);

      /// <summary>
      /// Nom de l'unité associée à la variable
      /// </summary>
      string Unit { get; set; }
   }
}
