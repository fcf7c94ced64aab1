/*
 * Extends ITypeProxy with a property list and name-keyed reads and writes of values.
 */
namespace ZalveLia.ObviFen.ComponentModel
{
    using System.Collections.Generic;

    public interface ITypeProxyProperties : ITypeProxy
    {
        IList<TypeProxyProperty> GetProperties();
        object GetValue(string index);
        void SetValue(string index, object value);
    }
}
