namespace ZalveLia.Opc.ConfigurationInfo
{
    using System;

    /// <summary>
    /// Classe du fournisseur de valeur par défaut pour Aad.
    /// </summary>
    public static class AadDefaultValueProvider
    {
        /// <summary>
        /// Initialiser avec les valeurs par défaut pour Aad.
        /// </summary>
        /// <param name="defaultValueProvider">Le fournisseur de valeur par défaut.</param>
        public static void InitWithAadDefaultValues(this IDefaultValueProviderDictionary defaultValueProvider)
        {
            // Add throws ArgumentException if a key is already present, so call this once, on a
            // fresh provider.
            if (defaultValueProvider == null)
            {
                throw new ArgumentNullException("defaultValueProvider");
            }

            // Values must match the property types: an int for the port and strings for the flag
            // properties.
            defaultValueProvider.Add("TargetPortNumber", 1132);
            defaultValueProvider.Add("DownloadNetwork", "SNCP");
            defaultValueProvider.Add("LockingSingleMember", "true");
            defaultValueProvider.Add("AutoRestAccessGetOnAllButWrite", "false");
            defaultValueProvider.Add("DownloadProgressByFile", "false");
        }
    }
}
