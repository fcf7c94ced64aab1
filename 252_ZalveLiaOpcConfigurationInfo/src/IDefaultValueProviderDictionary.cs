namespace ZalveLia.Opc.ConfigurationInfo
{
    using System.Collections.Generic;

    /// <summary>
    /// Default values by property name, applied to a new Config after its attribute defaults.
    /// </summary>
    public interface IDefaultValueProviderDictionary : IDictionary<string, object>
    {
    }
}
