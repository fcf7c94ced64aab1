using System;
using System.Runtime.InteropServices;

namespace ZalveLia.Workbench.Wpf.Utility
{
	/// <summary>
	/// The Win32 calls of the image helpers.
	/// </summary>
	internal static class NativeMethods
	{
		/// <summary>
		/// Frees a GDI object, such as the bitmap handle that Bitmap.GetHbitmap creates.
		/// </summary>
		[DllImport("gdi32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool DeleteObject(IntPtr hObject);
	}
}
