/*
 * Status and text pair; a default instance reports Success with a null Text.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    public struct CryptoResults
    {
        public CryptoCodes StatusCode;
        public string Text;
    }
}
