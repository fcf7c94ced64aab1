/*
 * Declares a proxy that is initialised with a component and reports a class name, plus an
 * extension that lists TypeProxyProperty entries and gets or sets values by string key.
 */
using System.Collections.Generic;

namespace ZalveLia.Workbench.ComponentModel.TypeDescription
{
    public interface ITypeProxy
    {
        #region Methods
        void Init(object component);
        string GetClassName();
        #endregion
    }

    public interface ITypeProxyProperties : ITypeProxy
    {
        #region Properties
        IList<TypeProxyProperty> GetProperties();
        #endregion

        #region Methods
        object GetValue(string index);
        bool SetValue(string index, object value);
        #endregion
    }
}
