namespace JALROTIX.PVcValidationUIPackage.Interfaces
{
    /// <summary>
    /// Service type under which the validation package offers IValidationUIService in the shell.
    /// </summary>
    public interface SValidationUIService
    {
    }
}
