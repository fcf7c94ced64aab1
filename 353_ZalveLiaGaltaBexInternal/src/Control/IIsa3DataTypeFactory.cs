namespace ZalveLia.GaltaBex.Internal.Control
{
   using ZalveLia.Acf;
   using ZalveLia.Acf.Control;

   /// <summary>
   /// Builds data types for this runtime; callers go through these methods, not constructors.
   /// </summary>
   public interface IIsa3DataTypeFactory : IAcfPartFactory
   {
      /// <summary>
      /// Crée une instance de type de donnée à partir d'un code de type standard.
      /// <param name="dataTypeCode">Le code du type de donnée</param>
      /// </summary>
      IIsa3DataType CreateGenericDataType(AcfStandardDataType dataTypeCode);

      /// <summary>
      /// Crée une instance de type de donnée élémentaire à partir d'un code de type standard.
      /// <param name="dataTypeCode">Le code du type de donnée</param>
      /// </summary>
      IIsa3ElementaryDataType CreateElementaryDataType(AcfStandardDataType dataTypeCode);

      /// <summary>
      /// Crée une instance de type de donnée de type STRING.
      /// <param name="length">Le nombre de caractères pour la chaîne</param>
      /// </summary>
      IIsa3StringDataType CreateStringDataType(int length);

      /// <summary>
      /// Crée une instance de type de donnée de type BOOL.
      /// <param name="trueAlias">L'alias à assigner si la valeur est vraie</param>
      /// <param name="falseAlias">L'alias à assigner si la valeur est fausse</param>
      /// </summary>
      IIsa3BoolDataType CreateBoolDataType(string trueAlias, string falseAlias);

      /// <summary>
      /// Crée une instance de type de donnée de type REAL
      /// <param name="dataType">Un des types REAL_DATA, REAL_LONG, INT_SHORT</param>
      /// <param name="precisionIndex">Index de la précision utilisée</param>
      /// <param name="conversionTableIndex">Index de la table de conversion</param>
      /// </summary>
      IIsa3AnalogDataType CreateAnalogDataType(AcfStandardDataType dataType, int precisionIndex, int conversionTableIndex);

      /// <summary>
      /// Crée une instance de type de donnée de type ARRAY
      /// <param name="itemDataType">Le type de donnée des éléments du tableau</param>
      /// <param name="length">Le nombre d'éléments que comprendra le tableau</param>
      /// </summary>
      IIsa3ArrayDataType CreateArrayDataType(IAcfDataType itemDataType, int length);

      /// <summary>
      /// Crée l'instance par défaut pour un type de donnée spécifié
      /// </summary>
      IIsa3DataType CreateDefaultDataType(AcfStandardDataType dataType);
   }
}
