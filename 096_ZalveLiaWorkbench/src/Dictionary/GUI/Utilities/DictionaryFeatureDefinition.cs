using System;

namespace ZalveLia.Workbench.Dictionary.GUI.Utilities
{
    /// <summary>
    /// Module id under which the dictionary's licensed features ("Structure Access") are kept in
    /// the feature matrix.
    /// </summary>
    public static class DictionaryFeatureDefinition
    {
        public static readonly Guid GuidDictionaryModule = new Guid("2dfc888d-3cb0-4b61-8388-9f7cd03935fe");
    }
}
