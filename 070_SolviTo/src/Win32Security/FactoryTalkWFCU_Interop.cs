/*
 * Declares Win32 security constants and an ACE overlay struct for P/Invoke work on security
 * descriptors, ACLs and SIDs. The numeric values must equal the native ones, because they are
 * passed to or compared against Windows data directly.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security;

namespace Win32Security
{
	public enum SecurityDescriptorRevision: uint
	{
		SECURITY_DESCRIPTOR_REVISION = 0x0001,
	}
	[Flags()]
	public enum AceFlags: byte
	{
		NONE = 0x00,
		OBJECT_INHERIT_ACE = 0x01,
		CONTAINER_INHERIT_ACE = 0x02,
		NO_PROPAGATE_INHERIT_ACE = 0x04,
		INHERIT_ONLY_ACE = 0x08,
		INHERITED_ACE = 0x10,
		/// <summary>
		/// 0x1F is the OR of the five inherit bits from 0x01 to 0x10.
		/// </summary>
		VALID_INHERIT_FLAGS = 0x1F,
		SUCCESSFUL_ACCESS_ACE_FLAG = 0x40,
		FAILED_ACCESS_ACE_FLAG = 0x80,
	}
	/// <summary>
	/// Values are implicit from 0, so the order must match the native numbering. Inserting or
	/// reordering a member shifts every later value.
	/// </summary>
	public enum AceType: byte
	{
		ACCESS_ALLOWED_ACE_TYPE,
		ACCESS_DENIED_ACE_TYPE,
		SYSTEM_AUDIT_ACE_TYPE,
		SYSTEM_ALARM_ACE_TYPE,
		ACCESS_ALLOWED_COMPOUND_ACE_TYPE,
		ACCESS_ALLOWED_OBJECT_ACE_TYPE,
		ACCESS_DENIED_OBJECT_ACE_TYPE,
		SYSTEM_AUDIT_OBJECT_ACE_TYPE,
		SYSTEM_ALARM_OBJECT_ACE_TYPE,
		ACCESS_ALLOWED_CALLBACK_ACE_TYPE,
		ACCESS_DENIED_CALLBACK_ACE_TYPE,
		ACCESS_ALLOWED_CALLBACK_OBJECT_ACE_TYPE,
		ACCESS_DENIED_CALLBACK_OBJECT_ACE_TYPE,
		SYSTEM_AUDIT_CALLBACK_ACE_TYPE,
		SYSTEM_ALARM_CALLBACK_ACE_TYPE,
		SYSTEM_AUDIT_CALLBACK_OBJECT_ACE_TYPE,
		SYSTEM_ALARM_CALLBACK_OBJECT_ACE_TYPE,
	}
	/// <summary>
	/// All three views start at offset 0 and overlay the same memory. The Header can be read first
	/// to decide which view applies.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct ACE
	{
		[FieldOffset(0)]
		public ACE_HEADER Header;
		[FieldOffset(0)]
		public ACCESS_ALLOWED_ACE AccessAllowed;
		[FieldOffset(0)]
		public ACCESS_DENIED_ACE AccessDenied;
	}
	public enum AclRevision: byte
	{
		ACL_REVISION = 2,
		ACL_REVISION_DS = 4,
	}
	public enum ACL_INFORMATION_CLASS: uint
	{
		AclRevisionInformation = 1,
		AclSizeInformation,
	}
	/// <summary>
	/// After SE_FILE_OBJECT = 1 the members count upward implicitly, so the order must match the
	/// native numbering.
	/// </summary>
	public enum SE_OBJECT_TYPE: uint
	{
		SE_UNKNOWN_OBJECT_TYPE = 0,
		SE_FILE_OBJECT = 1,
		SE_SERVICE,
		SE_PRINTER,
		SE_REGISTRY_KEY,
		SE_LMSHARE,
		SE_KERNEL_OBJECT,
		SE_WINDOW_OBJECT,
		SE_DS_OBJECT,
		SE_DS_OBJECT_ALL,
		SE_PROVIDER_DEFINED_OBJECT,
		SE_WMIGUID_OBJECT,
		SE_REGISTRY_WOW64_32KEY
	}
	/// <summary>
	/// Only this member is declared, and its value is given explicitly to match the native
	/// enumeration.
	/// </summary>
	public enum WELL_KNOWN_SID_TYPE
	{
		WinAnonymousSid = 13,
	}
	public enum SID_NAME_USE: uint
	{
		SidTypeUser = 1,
		SidTypeGroup,
		SidTypeDomain,
		SidTypeAlias,
		SidTypeWellKnownGroup,
		SidTypeDeletedAccount,
		SidTypeInvalid,
		SidTypeUnknown,
		SidTypeComputer,
	}
	/// <summary>
	/// Several names share a value: COM_RIGHTS_SAFE_FOR_SCRIPTING and COM_RIGHTS_EXECUTE_LOCAL are
	/// both 2, and the three STANDARD_RIGHTS_READ/WRITE/EXECUTE members all equal READ_CONTROL.
	/// Because of this, ToString on such a value can show any one of those names.
	/// </summary>
	[Flags()]
	public enum AccessMask: uint
	{
		COM_RIGHTS_EXECUTE = 1,
		COM_RIGHTS_SAFE_FOR_SCRIPTING = 2,
		COM_RIGHTS_EXECUTE_LOCAL = 2,
		COM_RIGHTS_EXECUTE_REMOTE = 4,
		COM_RIGHTS_ACTIVATE_LOCAL = 8,
		COM_RIGHTS_ACTIVATE_REMOTE = 16,
		DELETE = 0x00010000,
		READ_CONTROL = 0x00020000,
		WRITE_DAC = 0x00040000,
		WRITE_OWNER = 0x00080000,
		SYNCHRONIZE = 0x00100000,

		/// <summary>
		/// 0x000F0000 is the OR of DELETE, READ_CONTROL, WRITE_DAC and WRITE_OWNER.
		/// STANDARD_RIGHTS_ALL below adds SYNCHRONIZE to give 0x001F0000.
		/// </summary>
		STANDARD_RIGHTS_REQUIRED = 0x000F0000,

		STANDARD_RIGHTS_READ = 0x00020000,
		STANDARD_RIGHTS_WRITE = 0x00020000,
		STANDARD_RIGHTS_EXECUTE = 0x00020000,

		STANDARD_RIGHTS_ALL = 0x001F0000,

		SPECIFIC_RIGHTS_ALL = 0x0000FFFF,
		ACCESS_SYSTEM_SECURITY = 0x01000000,
		MAXIMUM_ALLOWED = 0x02000000,
		GENERIC_READ = 0x80000000,
		GENERIC_WRITE = 0x40000000,
		GENERIC_EXECUTE = 0x20000000,
		GENERIC_ALL = 0x10000000,
	}
	[Flags()]
	public enum SECURITY_INFORMATION: uint
	{
		OWNER_SECURITY_INFORMATION = 0x00000001,
		GROUP_SECURITY_INFORMATION = 0x00000002,
		DACL_SECURITY_INFORMATION = 0x00000004,
		SACL_SECURITY_INFORMATION = 0x00000008,
		/// <summary>
		/// The protection bits occupy the high end of the value and are OR-ed with the DACL or SACL
		/// bit they qualify.
		/// </summary>
		PROTECTED_DACL_SECURITY_INFORMATION = 0x80000000,
		PROTECTED_SACL_SECURITY_INFORMATION = 0x40000000,
		UNPROTECTED_DACL_SECURITY_INFORMATION = 0x20000000,
		UNPROTECTED_SACL_SECURITY_INFORMATION = 0x10000000,
	}
}
