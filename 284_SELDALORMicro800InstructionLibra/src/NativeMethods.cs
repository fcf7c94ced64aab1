namespace SELDALOR.Micro800.InstructionLibrary
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GDI calls that the image helper needs.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Frees a GDI object, such as the bitmap handle that GetHbitmap made.
        /// </summary>
        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool DeleteObject(IntPtr hObject);
    }
}
