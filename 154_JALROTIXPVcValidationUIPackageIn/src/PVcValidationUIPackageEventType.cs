/*
 * Names the two validation events that callers can subscribe to.
 */
namespace JALROTIX.PVcValidationUIPackage.Interfaces
{
    
    public enum PVcValidationUIPackageEventType
    {
        ValidationStarted,
        ValidationComplete
    }

}
