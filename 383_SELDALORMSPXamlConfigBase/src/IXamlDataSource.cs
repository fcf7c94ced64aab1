using System;
using System.Collections.Generic;
using System.Globalization;
using SELDALOR.DataAccessor;

namespace SELDALOR.MSP.XamlConfig.Base
{
    /// <summary>
    /// One value of a XAML configuration page: a page binds to DataSource[Name].Value, and the
    /// value is read from and written to the module's configuration data.
    /// </summary>
    public interface IXamlDataSource
    {
        string Name { get; }

        /// <summary>
        /// The type of Value; it selects the input mask of a bound text box.
        /// </summary>
        TypeCode DataTypeCode { get; }

        object Value { get; set; }

        /// <summary>
        /// The error text of the current value, or an empty string when it is valid.
        /// </summary>
        string Validate();
    }

    /// <summary>
    /// A versioned loader of a package's data source configuration file, found through the data
    /// source loader factory.
    /// </summary>
    public interface IXamlDataSourceLoader
    {
        IEnumerable<IXamlDataSource> LoadXamlDataSource(string file, IPkgResMgr pkgResMgr,
            IConfigDataAccessor dataAccessor, Action configDataChangedCallback, CultureInfo culture);
    }
}
