/*
 * Returns the concrete Document, Config and DefaultValueProvider types behind their interfaces.
 * The Config overload that takes a dictionary applies its entries after the attribute defaults.
 */
namespace ZalveLia.Opc.ConfigurationInfo
{
    internal static class Creator
    {
        internal static IDocument CreateDocument()
        {
            return new Document();
        }

        internal static IConfiguration CreateConfiguration()
        {
            return new Config();
        }

        internal static IConfiguration CreateConfiguration(IDefaultValueProviderDictionary defaultValues)
        {
            return new Config(defaultValues);
        }

        internal static IDefaultValueProviderDictionary CreateDefaultValueProvider()
        {
            return new DefaultValueProvider();
        }
    }
}
