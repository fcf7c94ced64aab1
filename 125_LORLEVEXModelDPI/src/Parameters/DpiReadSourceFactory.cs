using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;

namespace LORLEVEX.Model.DPI.Parameters
{
    /// <summary>
    /// Each method builds a new adapter bound to its owner and to the owner's manager connection.
    /// Nothing is cached, so every call returns a separate instance.
    /// </summary>
    public class DpiReadSourceFactory : IReadSourceFactory
    {
        /// <summary>
        /// Create a new full read source.
        /// </summary>
        /// <param name="owner">Owner of the new full read source</param>
        public IReadable GetOnlineFullReader(IDpiOnlineReadFull owner)
        {
            // The owner is cast to IDpiBasicParameterItemValue to reach Manager. An owner that
            // does not implement it causes an InvalidCastException.
            return new ParametersOnlineFullDpiAdapter(owner, ((IDpiBasicParameterItemValue)owner).Manager.Connection);
        }

        /// <summary>
        /// Gets a value writer.
        /// </summary>
        /// <param name="owner">Owner of the value writer</param>
        /// <returns>Created value writer</returns>
        public IWritable<DpiParameterData> GetValueWriter(IDpiParameterInternalValue owner)
        {
            // This owner type exposes Manager directly, so no cast is needed.
            return new ParametersValueDpiAdapter(owner, owner.Manager.Connection);
        }


        /// <summary>
        /// Gets a link writer.
        /// </summary>
        /// <param name="owner">Owner of the link writer</param>
        /// <returns>Created link writer</returns>
        public IWritable<ushort> GetLinkWriter(IDpiLinkValue owner)
        {
            // The same cast applies as for the full reader. The owner must also implement
            // IDpiBasicParameterItemValue.
            return new ParametersLinkDpiAdapter(owner, ((IDpiBasicParameterItemValue)owner).Manager.Connection);
        }

        /// <summary>
        /// Gets a password writer.
        /// </summary>
        /// <param name="owner">Owner of the password writer</param>
        /// <returns>Created password writer</returns>
        public IWritable<ushort> GetPasswordWriter(IDpiWriteProtectPasswordValue owner)
        {
            return new ParametersPasswordDpiAdapter(owner, owner.Manager.Connection);
        }

        /// <summary>
        /// Gets an NVS command writer.
        /// </summary>
        /// <param name="owner">Owner of the NVS command writer</param>
        /// <returns>Created NVS command writer</returns>
        public IWritable<NVSWriteCommand> GetNvsCommandWriter(IDpiNvsCommandValue owner)
        {
            return new ParametersNvsCommandDpiAdapter(owner, owner.Manager.Connection);
        }

        /// <summary>
        /// Gets a parameter checksum reader.
        /// </summary>
        /// <param name="owner">Owner of the parameter checksum reader</param>
        /// <returns>Created parameter checksum reader</returns>
        public IReadable GetParameterChecksumReader(IDpiNvsParameterChecksumValue owner)
        {
            return new ParametersParameterChecksumDpiAdapter(owner, owner.Manager.Connection);
        }

        /// <summary>
        /// Gets a link checksum reader.
        /// </summary>
        /// <param name="owner">Owner of the link checksum reader</param>
        /// <returns>Created link checksum reader</returns>
        public IReadable GetLinkChecksumReader(IDpiNvsLinkChecksumValue owner)
        {
            return new ParametersLinkChecksumDpiAdapter(owner, owner.Manager.Connection);
        }

        /// <summary>
        /// Gets a link command writer.
        /// </summary>
        /// <param name="owner">Owner of the link Command Writer</param>
        /// <returns>Created Link Command Writer</returns>
        public IWritable<LinkCommand> GetLinkCommandWriter(IDpiLinkCommandValue owner)
        {
            return new ParametersLinkCommandDpiAdapter(owner, owner.Manager.Connection);
        }

        /// <summary>
        /// Gets an datalinks from network reader.
        /// </summary>
        /// <param name="owner">Owner of the datalinks from network reader</param>
        /// <returns>Created datalinks from network reader</returns>
        public IReadable GetDatalinksFromNetReader(IDpiDatalinksFromNetValue owner)
        {
            return new ParametersDatalinksFromNetDpiAdapter(owner, owner.Manager.Connection);
        }

        /// <summary>
        /// Gets an datalinks to network reader.
        /// </summary>
        /// <param name="owner">Owner of the datalinks to network reader</param>
        /// <returns>Created datalinks to network reader</returns>
        public IReadable GetDatalinksToNetReader(IDpiDatalinksToNetValue owner)
        {
            return new ParametersDatalinksToNetDpiAdapter(owner, owner.Manager.Connection);
        }
    }
}
