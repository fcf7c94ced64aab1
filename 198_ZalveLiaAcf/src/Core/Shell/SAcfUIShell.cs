using System.Runtime.InteropServices;

namespace ZalveLia.Acf.Core.Shell
{
    /// <summary>
    /// Service type under which the shell offers its IAcfUIShell.
    /// </summary>
    [Guid("b3a7c5d1-9e24-4a6f-8c13-5f0d2e7b4a98")]
    public interface SAcfUIShell
    {
    }
}
