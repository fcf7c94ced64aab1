/*
 * Binding kinds are numbered from 1, so the default value zero names no member.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    public enum BindingType
    {
        CmActLicense = 1,
        CmDongle = 2,
        CmCard = 3,
        CmGeneric = 4,
        FnpMacAddress = 5,
        FnpDiskSerialNumber = 6,
        FnpDongle = 7
    };
}
