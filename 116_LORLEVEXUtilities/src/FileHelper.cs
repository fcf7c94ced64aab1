using System;

namespace LORLEVEX.Utilities
{
	public static class FileHelper
	{
		/// <summary>
		/// gets x86 program files folder regardless of whether using 32 or 64bit OS
		/// </summary>
		public static string ProgramFiles32Bit { [System.Diagnostics.DebuggerStepThrough] get { return s_ProgramFiles32Bit; } }
		/// <summary>
		/// Evaluated once on first use; on a 64-bit system this picks the x86 folder, otherwise the
		/// only program folder.
		/// </summary>
		private static readonly string s_ProgramFiles32Bit = Environment.GetFolderPath(Environment.Is64BitOperatingSystem ? Environment.SpecialFolder.ProgramFilesX86 : Environment.SpecialFolder.ProgramFiles);
	}
}
