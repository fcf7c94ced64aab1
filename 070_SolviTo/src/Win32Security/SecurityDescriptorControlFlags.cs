using System;

namespace Win32Security
{
	/// <summary>
	/// Control bits of a security descriptor (SECURITY_DESCRIPTOR_CONTROL, 16 bits).
	/// </summary>
	[Flags]
	public enum SecurityDescriptorControlFlags : ushort
	{
		SE_DACL_PRESENT = 0x0004,
		SE_SELF_RELATIVE = 0x8000
	}
}
