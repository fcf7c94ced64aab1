using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Managed view of the native string passed to the DLL.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass]
    [UnsafeValueType]
    public struct NativeString
    {
    }
}
