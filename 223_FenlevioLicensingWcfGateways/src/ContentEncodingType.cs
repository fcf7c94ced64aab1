/*
 * Encoding choices; Text is zero, so it is the default value.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    public enum ContentEncodingType
    {
        Text,
        Binary
    }
}
