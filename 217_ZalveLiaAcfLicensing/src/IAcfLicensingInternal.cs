/*
 * Internal contract exposing an SKCLNET license file through a read-only property.
 */
namespace ZalveLia.Acf.Licensing
{
    interface IAcfLicensingInternal
    {
        SKCLNET.LFile LicenseCamAccessor { get; }
    }
}
