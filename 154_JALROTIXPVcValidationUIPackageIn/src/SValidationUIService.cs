using System.Runtime.InteropServices;

namespace JALROTIX.PVcValidationUIPackage.Interfaces
{
    /// <summary>
    /// Service type under which the validation package offers IValidationUIService in the shell.
    /// </summary>
    [Guid("88D4D253-4489-4887-8A49-8B09DB454DCF")]
    public interface SValidationUIService
    {
    }
}
