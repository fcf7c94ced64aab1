/*
 * Declares P/Invoke entry points into user32.dll for GetWindowLong, SetWindowLong and SendMessage,
 * all taking raw window handles. The class is public, but the methods are internal, so only code
 * in the same assembly can call them.
 */
using System;
using System.Runtime.InteropServices;

namespace Ccw.Simulator.Utility
{
	public static class NativeMethods
	{
		[DllImport("user32.dll")]
		internal static extern int GetWindowLong(IntPtr hwnd, int index);

		[DllImport("user32.dll")]
		internal static extern int SetWindowLong(IntPtr hwnd, int index, int value);

		/// <summary>
		/// SendMessage passes wParam and lParam as IntPtr and returns an IntPtr.
		/// </summary>
		[DllImport("user32.dll")]
		internal static extern IntPtr SendMessage(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);
	}
}
