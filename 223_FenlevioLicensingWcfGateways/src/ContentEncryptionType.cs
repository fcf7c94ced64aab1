/*
 * Encryption scopes; None is zero, so it is the default value.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    public enum ContentEncryptionType
    {
        None,
        Credentials,
        All
    }
}
