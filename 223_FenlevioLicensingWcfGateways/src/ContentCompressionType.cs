/*
 * Compression choices; None is zero, so it is the default value.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    public enum ContentCompressionType
    {
        None,
        GZip
    }
}
