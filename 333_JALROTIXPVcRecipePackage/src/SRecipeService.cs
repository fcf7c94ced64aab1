using System.Runtime.InteropServices;

namespace JALROTIX.PVcRecipePackage
{
    /// <summary>
    /// Service type under which the recipe package offers IRecipeService in the shell.
    /// </summary>
    [Guid("1d4c0baf-0078-4865-a1d7-19103243cfa6")]
    public interface SRecipeService
    {
    }
}
