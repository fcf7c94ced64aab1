using System;
using System.Xml;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.Core.Iuxml
{
    /// <summary>
    /// The base interface on which Iuxml adapters are built.
    /// </summary>
    public interface IBaseIuxmlAdapter
    {
        /// <summary>
        /// Gets the data that is the info used for database access.
        /// </summary>
        /// <param name="databaseData">The database data.</param>
        /// <param name="writer">The writer.</param>
        void SaveData(RecordInfo databaseData, XmlWriter writer);

        /// <summary>
        /// Loads the data and returns the load info.
        /// </summary>
        /// <param name="reader">The xml input reader.</param>
        /// <returns>The load info.</returns>
        RecordInfo LoadData(XmlReaderEx reader);

        /// <summary>
        /// The maximum version supported by this adapter.
        /// </summary>
        Version MaxSupportedVersion { get; }
    }
}
