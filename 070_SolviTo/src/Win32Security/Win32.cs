using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Win32Security
{
	/// <summary>
	/// The advapi32 security functions that Helpers calls, and their error handling. A function
	/// that returns BOOL gives 0 on failure; the error is then read with GetLastError.
	/// </summary>
	internal static class Win32
	{
		internal const uint SECURITY_DESCRIPTOR_REVISION = 1;
		internal const uint ACL_REVISION = 2;
		internal const uint ERROR_INSUFFICIENT_BUFFER = 122;

		internal static void CheckResult(int result)
		{
			if (result == 0)
			{
				ThrowLastError();
			}
		}

		internal static void CheckResult(IntPtr result)
		{
			if (result == IntPtr.Zero)
			{
				throw new OutOfMemoryException();
			}
		}

		internal static void ThrowLastError()
		{
			throw new Win32Exception(Marshal.GetLastWin32Error());
		}

		internal static uint GetLastError()
		{
			return (uint)Marshal.GetLastWin32Error();
		}

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int IsValidSid(IntPtr pSid);

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int EqualSid(IntPtr pSid1, IntPtr pSid2);

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int InitializeSecurityDescriptor(IntPtr pSecurityDescriptor, uint dwRevision);

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int GetSecurityDescriptorOwner(IntPtr pSecurityDescriptor, out IntPtr pOwner, out int lpbOwnerDefaulted);

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int SetSecurityDescriptorOwner(IntPtr pSecurityDescriptor, IntPtr pOwner, int bOwnerDefaulted);

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int GetSecurityDescriptorGroup(IntPtr pSecurityDescriptor, out IntPtr pGroup, out int lpbGroupDefaulted);

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int SetSecurityDescriptorGroup(IntPtr pSecurityDescriptor, IntPtr pGroup, int bGroupDefaulted);

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int GetSecurityDescriptorControl(IntPtr pSecurityDescriptor, out ushort pControl, out uint lpdwRevision);

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int GetSecurityDescriptorSacl(IntPtr pSecurityDescriptor, out int lpbSaclPresent, ref IntPtr pSacl, out int lpbSaclDefaulted);

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int SetSecurityDescriptorSacl(IntPtr pSecurityDescriptor, int bSaclPresent, IntPtr pSacl, int bSaclDefaulted);

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int GetSecurityDescriptorDacl(IntPtr pSecurityDescriptor, out int lpbDaclPresent, ref IntPtr pDacl, out int lpbDaclDefaulted);

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int SetSecurityDescriptorDacl(IntPtr pSecurityDescriptor, int bDaclPresent, IntPtr pDacl, int bDaclDefaulted);

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern uint GetSecurityDescriptorLength(IntPtr pSecurityDescriptor);

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int MakeSelfRelativeSD(IntPtr pAbsoluteSecurityDescriptor, IntPtr pSelfRelativeSecurityDescriptor, ref uint lpdwBufferLength);

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int GetAclInformation(IntPtr pAcl, IntPtr pAclInformation, uint nAclInformationLength, ACL_INFORMATION_CLASS dwAclInformationClass);

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int InitializeAcl(IntPtr pAcl, uint nAclLength, uint dwAclRevision);

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int AddAce(IntPtr pAcl, uint dwAceRevision, uint dwStartingAceIndex, IntPtr pAceList, uint nAceListLength);

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int CreateWellKnownSid(WELL_KNOWN_SID_TYPE wellKnownSidType, IntPtr domainSid, IntPtr pSid, ref uint cbSid);

		[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		internal static extern int LookupAccountName(string lpSystemName, string lpAccountName, IntPtr pSid, ref uint cbSid,
			IntPtr referencedDomainName, ref uint cchReferencedDomainName, out SID_NAME_USE peUse);
	}
}
