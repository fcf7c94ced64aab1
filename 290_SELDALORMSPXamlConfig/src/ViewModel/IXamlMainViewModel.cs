/*
 * Exposes localized texts by key and data sources by name to the page's bindings.
 */
using System.Collections.Generic;
using SELDALOR.MSP.XamlConfig.Base;

namespace SELDALOR.MSP.XamlConfig.ViewModel
{
    public interface IXamlMainViewModel
    {
        IDictionary<string, string> LocalizedSource { get; }
        IDictionary<string, IXamlDataSource> DataSource { get; }
    }
}
