/*
 * Outcomes of Security calls; Success is zero, so it is the default value.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    public enum CryptoCodes
    {
        Success,
        KeyLengthTooLong,
        KeyLengthTooShort,
        InputStringNotSupplied,
        CryptographyError
    }
}
