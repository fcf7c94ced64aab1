/*
 * Activation channels are numbered from 1, so the default value 0 names none of them.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    public enum ActivationMethod
    {
        Local = 1,
        Web = 2,
        Remote = 3,
        Support = 4,
        Legacy = 5,
        EasyActivate = 6
    };
}
