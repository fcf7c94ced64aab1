/*
 * Answers questions about the OS version, service pack and product type by asking the kernel32
 * version API. Each test fills an OSVersionInfoEx with the minimum or expected values and builds a
 * condition mask one field at a time with VerSetConditionMask. It then passes the struct, the set
 * of tested fields and the mask to VerifyVersionInfo. Under Mono the version and service-pack
 * tests return true without any native call. The product-type tests have no such check.
 */
using System;
using System.Runtime.InteropServices;

namespace SolviTo.WFCU.Utility
{
	/// <summary>
	/// Summary description for WindowsVersionVerifier.
	/// </summary>
	public class WindowsVersionVerifier
	{
		#region Win32 Structs
		/// <summary>
		/// Sequential layout mirrors the native OSVERSIONINFOEX. Because it is a class, instances
		/// are passed to the API by reference, and [In,Out] copies the filled fields back.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class OSVersionInfoEx
		{
			public uint dwOSVersionInfoSize;
			public uint dwMajorVersion;
			public uint dwMinorVersion;
			public uint dwBuildNumber;
			public uint dwPlatformId;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]
			public string szCSDVersion;
			public short wServicePackMajor;
			public short wServicePackMinor;
			public short wSuiteMask;
			public byte wProductType;
			public byte wReserved;
			public OSVersionInfoEx()
			{
				// Stores the unmanaged size, including the 128-character inline string. The API
				// reads this field to tell which structure version it was given.
				dwOSVersionInfoSize = (uint)Marshal.SizeOf(this);
			}

		}
		#endregion
		#region Win32 API declarations
		[DllImport("kernel32", EntryPoint = "GetVersionEx")]
		public static extern bool Win32GetVersionEx([In,Out] OSVersionInfoEx osv);
		/// <summary>
		/// Returns the mask with the condition for one TypeMask bit merged in. Calls are chained by
		/// passing each result back in.
		/// </summary>
		[DllImport("kernel32", EntryPoint = "VerSetConditionMask")]
		public static extern UInt64 Win32VerSetConditionMask(
			[In] UInt64 ConditionMask,
			[In] UInt32 TypeMask,
			[In] Byte Condition);
		[DllImport("kernel32", EntryPoint = "VerifyVersionInfo")]
		public static extern bool Win32VerifyVersionInfo(
			[In] OSVersionInfoEx osv,
			[In] UInt32 dwTypeMask,
			UInt64 dwlConditionMask);
		#endregion
		#region Win32 API Enums
		public enum ConditionMask:byte
		{
			Equal = 1,
			Greater = 2,
			GreaterOrEqual = 3,
			Less = 4,
			LessOrEqual = 5,
			And = 6,
			Or = 7,
		}
		/// <summary>
		/// Single-bit values that can be OR-ed together. Each bit is passed alone to
		/// VerSetConditionMask, and the combined set is passed to VerifyVersionInfo.
		/// </summary>
		public enum TestMask:UInt32
		{
			Minor = 0x0000001,
			Major = 0x0000002,
			Build = 0x0000004,
			Platform = 0x0000008,
			SPMinor = 0x0000010,
			SPMajor = 0x0000020,
			SuiteName = 0x0000040,
			ProductType = 0x0000080,
		}
		public enum ProductSuiteMask:UInt32
		{
			Server = 0x80000000,
			Workstation = 0x40000000,
			SmallBusiness = 0x00000001,
			Enterprise = 0x00000002,
			BackOffice = 0x00000004,
			Communications = 0x00000008,
			Terminal = 0x00000010,
			SmallBusinessRestricted = 0x00000020,
			EmbeddedNT = 0x00000040,
			DataCenter = 0x00000080,
			SingleUserTS = 0x00000100,
			Personal = 0x00000200,
			Blade = 0x00000400,
			Restricted = 0x00000800,
		}
		public enum ProductTypeMask:UInt32
		{
			NTWorkstation = 1,
			DomainController = 2,
			Server = 3
		}
		#endregion
		#region Member Variables and accessor properties
		/// <summary>
		/// Captured from Environment.OSVersion when the object is created. The native tests below
		/// do not use it.
		/// </summary>
		System.OperatingSystem m_osCurrent = Environment.OSVersion;
		/// <summary>
		/// Evaluated once for the type by checking whether the Mono.Runtime type can be loaded.
		/// </summary>
		static readonly bool onMono = Type.GetType("Mono.Runtime") != null;
		public System.OperatingSystem CurrentOS
		{
			get { return m_osCurrent; }
		}
		#endregion
		#region Public Methods
		public WindowsVersionVerifier()
		{
		}
		/// <summary>
		/// osv is always assigned a new instance. Its fields are meaningful only when the call
		/// returns true.
		/// </summary>
		public bool GetOSVersionInfoEx(out OSVersionInfoEx osv)
		{
			osv = new OSVersionInfoEx();
			return Win32GetVersionEx(osv);
		}
		#region Private bool TestOSVersion(UInt32 ulMajor, UInt32 ulMinor)
		private bool TestOSVersion(UInt32 ulMajor, UInt32 ulMinor)
		{
			// Mono has no kernel32 version API; there the utility works on a stand-in firewall.
			if (onMono)
				return true;
			OSVersionInfoEx osv = new OSVersionInfoEx();
			UInt64 dwlCM = 0;
			// Only the fields named here are compared, so the unset fields of osv do not matter.
			TestMask dwTM = TestMask.Major | TestMask.Minor ;

			osv.dwMajorVersion = ulMajor;
			osv.dwMinorVersion = ulMinor;

			// Both conditions are GreaterOrEqual, and VerifyVersionInfo compares major and minor
			// together as one version. For example, a test for 5.1 passes on 5.2 and on 6.0, but
			// fails on 5.0.
			dwlCM = Win32VerSetConditionMask(dwlCM, (uint)TestMask.Major, 
				(byte)ConditionMask.GreaterOrEqual);
			dwlCM = Win32VerSetConditionMask(dwlCM, (uint)TestMask.Minor, 
				(byte)ConditionMask.GreaterOrEqual);
			return Win32VerifyVersionInfo(osv, (uint)dwTM, dwlCM);
		}
		#endregion
		#region Specific OS Version Tests
		public bool IsWindows2000OrGreater()
		{
			return TestOSVersion(5, 0);
		}
		public bool IsWindowsXPOrGreater()
		{
			return TestOSVersion(5, 1);
		}
		public bool IsWindowsServer2003OrGreater()
		{
			return TestOSVersion(5, 2);
		}
		#region Private bool TestOSProductType(ProductTypeMask ePT)
		/// <summary>
		/// Compares wProductType for equality using the values 1, 2 or 3 from ProductTypeMask. For
		/// example, IsServer is false on a domain controller because 2 does not equal 3. This test
		/// has no Mono check.
		/// </summary>
		private bool TestOSProductType(ProductTypeMask ePT)
		{
			OSVersionInfoEx osv = new OSVersionInfoEx();
			UInt64 dwlCM = 0;
			TestMask dwTM = TestMask.ProductType;
			osv.wProductType = (byte)ePT;
			dwlCM = Win32VerSetConditionMask(dwlCM, (uint)TestMask.ProductType, 
				(byte)ConditionMask.Equal);

			return Win32VerifyVersionInfo(osv, (uint)dwTM, dwlCM);
		}
		#endregion
		public bool IsWorkstation()
		{
			return TestOSProductType(ProductTypeMask.NTWorkstation);
		}
		public bool IsServer()
		{
			return TestOSProductType(ProductTypeMask.Server);
		}
		public bool IsDomainController()
		{
			return TestOSProductType(ProductTypeMask.DomainController);
		}
		#region Specific OS SP Tests
		/// <summary>
		/// Service-pack tests add SPMajor to the hierarchical comparison. IsWindowsXPSP2OrGreater
		/// (5,1,2) is false on 5.1 with SP1, but true on 5.2 with no service pack because the
		/// higher minor version settles it.
		/// </summary>
		public bool IsWindows2000ProSP4OrGreater()
		{
			return TestOSVersionAndSP(5, 0, 4);
		}
		public bool IsWindowsXPSP1OrGreater()
		{
			return TestOSVersionAndSP(5, 1, 1);
		}
		public bool IsWindowsXPSP2OrGreater()
		{
			return TestOSVersionAndSP(5, 1, 2);
		}
		public bool IsWindowsServer2003SP1OrGreater()
		{
			return TestOSVersionAndSP(5, 2, 1);
		}
		#endregion
		#endregion // Specific OS Version Tests
		public bool IsWindowsVistaOrGreater()
		{
			return TestOSVersion(6, 0);
		}
		#region Private bool TestOSVersionAndSP(UInt32 ulMajor, UInt32 ulMinor, Int16 usSPMajor)
		/// <summary>
		/// Same pattern as TestOSVersion, with a third GreaterOrEqual condition on
		/// wServicePackMajor and the SPMajor bit added to the tested set.
		/// </summary>
		private bool TestOSVersionAndSP(UInt32 ulMajor,
			UInt32 ulMinor, Int16 usSPMajor)
		{
			if (onMono)
				return true;
			OSVersionInfoEx osv = new OSVersionInfoEx();
			UInt64 dwlCM = 0;
			TestMask dwTM = TestMask.Major | TestMask.Minor | TestMask.SPMajor;
			osv.dwMajorVersion = ulMajor;
			osv.dwMinorVersion = ulMinor;
			osv.wServicePackMajor = usSPMajor;
			dwlCM = Win32VerSetConditionMask(dwlCM, (uint)TestMask.Major, 
				(byte)ConditionMask.GreaterOrEqual);
			dwlCM = Win32VerSetConditionMask(dwlCM, (uint)TestMask.Minor, 
				(byte)ConditionMask.GreaterOrEqual);
			dwlCM = Win32VerSetConditionMask(dwlCM, (uint)TestMask.SPMajor,
				(byte)ConditionMask.GreaterOrEqual);
			return Win32VerifyVersionInfo(osv, (uint)dwTM, dwlCM);
		}
		#endregion
		#endregion // Methods
	}
}
