using System;
using System.Management;
using System.Runtime.InteropServices;

namespace SolviTo.WFCU
{
	///
	/// On a 64-bit operating system, calls to the filesystem from within a Wow64 (32-bit)
	/// process are redirected to the 32-bit locations.
	/// 
	/// This code disables the Wow64 File Redirection so that such calls reach the
	/// true 64-bit locations instead.
	/// 
	/// This only has to happen if running under 64-bit operating system, and similarly
	/// only for 32-bit processes.
	/// 
    public static class Wow64RedirectionHelper
    {
		#region Win32 API
		/// 
		/// Turns off the Wow64 Filesystem redirection.
		/// http://msdn.microsoft.com/en-us/library/aa384187(VS.85).aspx
		/// 
		/// 
		/// 
		[DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
		public static extern bool Wow64DisableWow64FsRedirection(
			ref IntPtr ptr);


		/// 
		/// Re-initiates the Wow64 Filesystem redirection, that has been offset by
		///  the above function Wow64DisableWow64FsRedirection(). 
		/// 
		/// http://msdn.microsoft.com/en-us/library/aa384725(VS.85).aspx
		/// 
		/// 
		/// 
		[DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
		public static extern bool Wow64RevertWow64FsRedirection(
			IntPtr ptr);
		#endregion
		/// 
		/// If it's 64-bit, returns true, otherwise false as it's only used internally for redirect disable purposes.
		/// 
		/// 
		private static bool Is64BitOSInternal()
		{
			//Interogate the system using WMI
			ConnectionOptions oConn = new ConnectionOptions();
			// AddressWidth reports the width of the operating system in bits, which is what
			// decides whether redirection applies.
			ManagementScope oMs = new ManagementScope("\\\\localhost", oConn);
			//get Operating system information
			ObjectQuery oQuery = new ObjectQuery("select AddressWidth from Win32_Processor"); //Selecting AddressWidth from Win32_Processor returns the correct value all the time, even if OS is 32Bit and CPU is 64Bit
			ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(oMs, oQuery);
			ManagementObjectCollection oReturnCollection = oSearcher.Get();
			//Types of architectures
			const string PROCESSOR_64 = "64"; //"AMD64", "IA64";

			string architecture = null; //OS Architecture as seen by the operating system
			foreach (ManagementObject obj in oReturnCollection)
			{
				// The number is compared as text, so only exactly "64" counts as 64-bit. With
				// several processors, the last one read decides.
				architecture = obj["AddressWidth"].ToString();
			}

			//Check the operating system architecture
			if (architecture.Equals(PROCESSOR_64)) //64 Bit operating system
				return true;
			else // 32bit
				return false;
		}

		/// 
		/// Returnst the 64-bit property of the OS.
		/// 
		/// 
		public static bool Is64BitOS()
		{
			// This returns a cached value, so WMI is queried only once, when the class is first
			// used. An error in that query surfaces as TypeInitializationException on every use of
			// the class.
			return m_bIs64BitOS;
		}
		/// 
		/// Global reference to boolean for whether this is a 64 bit OS or not.
		/// 
		/// Mono has no WMI, and its systems no WOW64 file system redirection.
		private static bool m_bIs64BitOS = Type.GetType("Mono.Runtime") == null && Is64BitOSInternal();
	}
}
