using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

namespace Win32Security
{
	///
	/// A small struct that defines the SECURITY_DESCRIPTOR from the win32 API. 
	/// 
	[StructLayout(LayoutKind.Sequential)]
	public struct SECURITY_DESCRIPTOR
	{
		byte Revision;
		byte Sbz1;
		SecurityDescriptorControlFlags Control;
		IntPtr Owner;
		IntPtr Group;
		IntPtr Sacl;
		IntPtr Dacl;

		public static readonly int SizeOf = Marshal.SizeOf(typeof(SECURITY_DESCRIPTOR));
	}


	/// 
	/// Mimic the win32 ACL data structure.
	/// 
	[StructLayout(LayoutKind.Sequential)]
	public struct ACL
	{
		public AclRevision AclRevision;
		public byte Sbz1;
		public UInt16 AclSize;
		public UInt16 AceCount;
		public UInt16 Sbz2;

		public static readonly int SizeOf = Marshal.SizeOf(typeof(ACL));
	}


	/// 
	/// Mimic the win32 ACE data structure.
	/// 
	[StructLayout(LayoutKind.Sequential)]
	public struct ACE_HEADER
	{
		public AceType AceType;
		public AceFlags AceFlags;
		public UInt16 AceSize;

		public static readonly int SizeOf = Marshal.SizeOf(typeof(ACE_HEADER));
	}


	/// 
	/// An allow ACE for a user. Comprised of:
	/// 
	/// [ACE_HEADER] Header
	/// [ACCESS_MASK] Mask
	/// uint SidStart; // Actually the beginning of the SID_AND_ATTRIBUTES struct.
	/// 
	[StructLayout(LayoutKind.Sequential)]
	public struct ACCESS_ALLOWED_ACE
	{
		public ACE_HEADER Header;
		public AccessMask Mask;

		// well this is hacky.
		// There should be SID_AND_ATTRIBUTES structure which include
		// pointer to SID structure.
		public UInt32 SidStart;

		public static readonly int SizeOf = Marshal.SizeOf(typeof(ACCESS_ALLOWED_ACE));

		/// 
		/// This field is the actual beginning of the SID structure, but its placement in the structure implies 
		/// a 32 bit field. Since it actually can vary, depending on the length of the SID structure, the 
		/// actual structure should be represented by a Byte array, dynamically constructed and sized when
		/// used. Thus, we cannot trust the structure's size and have to make do with this workaround
		/// described in other MSDN forums:
		/// 
		///                http://support.microsoft.com/?id=320093
		/// 
		public static readonly int SidOffset = Marshal.OffsetOf(typeof(ACCESS_ALLOWED_ACE), "SidStart").ToInt32();
		public static readonly int MaskOffset = Marshal.OffsetOf(typeof(ACCESS_ALLOWED_ACE), "Mask").ToInt32();
	}


	/// 
	/// AN ACE that represents an access denial for a user. Comprised of:
	/// 
	/// [ACE_HEADER] Header
	/// [ACCESS_MASK] Mask
	/// uint SidStart; // Actually the beginning of the SID_AND_ATTRIBUTES struct.
	/// 
	[StructLayout(LayoutKind.Sequential)]
	public struct ACCESS_DENIED_ACE
	{
		public ACE_HEADER Header;
		public AccessMask Mask;

		// well this is also hacky.
		// There should be SID_AND_ATTRIBUTES structure which include
		// pointer to SID structure.
		public uint SidStart;

		public static readonly int SizeOf = Marshal.SizeOf(typeof(ACCESS_DENIED_ACE));

		///
		/// See the same->
		///		[StructLayout(LayoutKind.Sequential)]
		///		public struct ACCESS_ALLOWED_ACE
		/// definition para.
		/// 
		public static readonly int SidOffset = Marshal.OffsetOf(typeof(ACCESS_DENIED_ACE), "SidStart").ToInt32();
		public static readonly int MaskOffset = Marshal.OffsetOf(typeof(ACCESS_ALLOWED_ACE), "Mask").ToInt32();
	}


	[StructLayout(LayoutKind.Sequential)]
	public struct ACL_SIZE_INFORMATION
	{
		public UInt32 AceCount;
		public UInt32 AclBytesInUse;
		public UInt32 AclBytesFree;

		public static readonly int SizeOf = Marshal.SizeOf(typeof(ACL_SIZE_INFORMATION));
	}



	internal class Helpers
	{

		#region Internal memory manipulation helpers

		/// 
		/// APIs that use security descriptors are quite raw. 
		/// Among others, they expect externally allocated buffers, 
		/// which means that we need to do such allocation and deallocation for them.
		/// 
		/// The following functions just perform that.
		/// 

		static IntPtr AllocBufferUM(int size)
		{
			IntPtr result = Marshal.AllocHGlobal(size);
			Win32.CheckResult(result);
			return result;
		}

		static IntPtr AllocBufferUM(IntPtr size)
		{
			IntPtr result = Marshal.AllocHGlobal(size);
			Win32.CheckResult(result);
			return result;
		}

		#endregion Internal memory manipulation helpers


		/// <summary>
		/// Returns a self-relative copy of sd in which sidBytes is granted flags. An existing allow
		/// entry for the SID gains the bits, a deny entry for it loses them, and a new allow entry
		/// is appended only when no allow entry for the SID exists. The input array is not
		/// modified.
		/// </summary>
		public static byte[] UpdateSDWithAccessACE(byte[] sd, byte[] sidBytes, uint flags)
		{
			try
			{
				// Step 1. Load the original security descriptor into the memory.
				IntPtr ptrSD = AllocBufferUM(sd.Length);
				Marshal.Copy(sd, 0, ptrSD, sd.Length);


				// Step 2. Copying the SID into the unmanaged memory.
				IntPtr ptrSidBytes, ptrNewSD;
				IntPtr ptrSID = AllocBufferUM(sidBytes.Length);
				Marshal.Copy(sidBytes, 0, ptrSID, sidBytes.Length);

				// Sanity check the SID.
				if (Win32.IsValidSid(ptrSID) != 1)
				{
					throw new ArgumentException("Account Security Identifier (SID) is not in a valid format");
				}

				// This absolute descriptor stores pointers into ptrSD and newDaclPtr rather than
				// copies, so those buffers must stay allocated until MakeSelfRelativeSD has run.
				ptrSidBytes = AllocBufferUM(SECURITY_DESCRIPTOR.SizeOf);

				// Step 3. Create a new SECURITY_DESCRIPTOR
				Win32.CheckResult(Win32.InitializeSecurityDescriptor(ptrSidBytes, Win32.SECURITY_DESCRIPTOR_REVISION));

				// 3.a. Copy the OWNER information.
				IntPtr ownerPtr;
				int tmp;
				Win32.CheckResult(Win32.GetSecurityDescriptorOwner(ptrSD, out ownerPtr, out tmp));
				// Copy the data into a new security descriptor
				Win32.CheckResult(Win32.SetSecurityDescriptorOwner(ptrSidBytes, ownerPtr, tmp));

				// 3b. Do the same for the GROUP.
				IntPtr groupPtr;
				int groupDefaulted;
				Win32.CheckResult(Win32.GetSecurityDescriptorGroup(ptrSD, out groupPtr, out groupDefaulted));
				Win32.CheckResult(Win32.SetSecurityDescriptorGroup(ptrSidBytes, groupPtr, groupDefaulted));

				// 3c. Take care of the control information.
				UInt16 scFlags;
				uint dwRevision;
				Win32.CheckResult(Win32.GetSecurityDescriptorControl(ptrSD, out scFlags, out dwRevision));

				// 3d. Do the same for the SACL.
				int saclPresent, saclDefaulted;
				IntPtr saclPtr = IntPtr.Zero;
				Win32.CheckResult(Win32.GetSecurityDescriptorSacl(ptrSD, out saclPresent, ref saclPtr, out saclDefaulted));
				Win32.SetSecurityDescriptorSacl(ptrSidBytes, saclPresent, saclPtr, saclDefaulted);


				// 3e. Take the DACL out into its pointers.
				/// The fun begins here.
				int daclPresent, daclDefaulted;
				IntPtr daclPtr = IntPtr.Zero;
				// The code assumes sd carries a DACL, since GetAclInformation below reads through
				// daclPtr.
				Win32.CheckResult(Win32.GetSecurityDescriptorDacl(ptrSD, out daclPresent, ref daclPtr, out daclDefaulted));


				// 3f. Extract the basic information about it.
				IntPtr aclSizeInformationPtr = AllocBufferUM(ACL_SIZE_INFORMATION.SizeOf);
				Win32.CheckResult(Win32.GetAclInformation(daclPtr, aclSizeInformationPtr, (uint)ACL_SIZE_INFORMATION.SizeOf, ACL_INFORMATION_CLASS.AclSizeInformation));
				ACL_SIZE_INFORMATION daclSizeInfo = (ACL_SIZE_INFORMATION)Marshal.PtrToStructure(aclSizeInformationPtr, typeof(ACL_SIZE_INFORMATION));

				// 3g. Build the new access entry for our SID.
				ACCESS_ALLOWED_ACE newAccessEntry = new ACCESS_ALLOWED_ACE();

				// That is a critical part. If you mix the ACE_SIZE up, you will be really puzzled.
				UInt16 aceSize = (UInt16)(Marshal.SizeOf(typeof(ACCESS_ALLOWED_ACE)) + sidBytes.Length);
				newAccessEntry.Header.AceType = AceType.ACCESS_ALLOWED_ACE_TYPE;
				newAccessEntry.Header.AceSize = aceSize;
				newAccessEntry.Header.AceFlags = AceFlags.NONE;
				newAccessEntry.Mask = (AccessMask)flags;

				// 3h. Allocate the buffer
				IntPtr ptrNewAccessEntry = AllocBufferUM(aceSize);

				// 3i. Marshal all this to the memory.
				Marshal.StructureToPtr(newAccessEntry, ptrNewAccessEntry, false);

				// 3j. Copy the sid to the newly allocated memory after the structure itself.
				Marshal.Copy(sidBytes, 0, (IntPtr)(ptrNewAccessEntry.ToInt64() + ACCESS_ALLOWED_ACE.SidOffset), sidBytes.Length);


				// 3k. Calculate the size of the buffer necessary to store our new DACL
				IntPtr newDaclSize = (IntPtr)(daclSizeInfo.AclBytesInUse + newAccessEntry.Header.AceSize);
				IntPtr newDaclPtr = AllocBufferUM(newDaclSize);

				// 3l. Initialize the DACL buffer
				Win32.CheckResult(Win32.InitializeAcl(newDaclPtr, (uint)newDaclSize.ToInt32(), Win32.ACL_REVISION));

				bool isAceAlreadyInDACL = false;
				bool refreshACL = false;
				// Entries start right after the fixed ACL header and are packed back to back. Each
				// one is stepped over by its own AceSize.
				IntPtr ptrAce = (IntPtr)(daclPtr.ToInt64() + ACL.SizeOf);

				// 3m. Loop on the ACEs of the DACL
				for (uint i = 0; i < daclSizeInfo.AceCount; i++)
				{
					ACE ace = (ACE)Marshal.PtrToStructure(ptrAce, typeof(ACE));

					// Reset on each pass so that every entry is copied unless the deny branch
					// below empties it.
					refreshACL = true;

					// Get a pointer to the SID in the current ACE
					IntPtr ptrSidInAce = (IntPtr)(ptrAce.ToInt64() + ACCESS_ALLOWED_ACE.SidOffset);

					// Is this the SID we are looking for.
					if ((Win32.EqualSid(ptrSID, ptrSidInAce)) == 1)
					{
						// Yes, it is.
						UInt32 aceMask;

						// Only allow and deny entries are edited. Any other entry type for the SID
						// is copied unchanged.
						switch (ace.Header.AceType)
						{

							// If it is something else than an allow or deny ACE type, do not change. 
							// Otherwise, do the bit manipulations and work on it.
							case AceType.ACCESS_ALLOWED_ACE_TYPE:
								aceMask = (UInt32)Marshal.ReadInt32(ptrAce, ACCESS_ALLOWED_ACE.MaskOffset);
								// The allow entry is merged in place in the old DACL before it is
								// copied. The flag set below stops a duplicate entry from being
								// appended.
								aceMask |= flags;
								Marshal.WriteInt32(ptrAce, ACCESS_ALLOWED_ACE.MaskOffset, (Int32)aceMask);
								isAceAlreadyInDACL = true;
								break;

							case AceType.ACCESS_DENIED_ACE_TYPE:
								aceMask = (UInt32)Marshal.ReadInt32(ptrAce, ACCESS_DENIED_ACE.MaskOffset);

								// Clears the granted bits from the deny mask but always keeps bit
								// 0. Example: mask 0x3 with flags 0x2 gives 0x1, which drops the
								// entry; flags 0x1 leaves 0x3 unchanged.
								aceMask &= ~flags | 1u;
								Marshal.WriteInt32(ptrAce, ACCESS_DENIED_ACE.MaskOffset, (Int32)aceMask);

								// A deny entry left with only bit 0 is not copied to the new DACL.
								if (aceMask == 1u)
									refreshACL = false;
								break;

							default:
								break;
						}

					}

					// Copy the original or the updated ACE to the new DACL.
					if (refreshACL)
					{
						// This goes to the DACL
						Win32.CheckResult(Win32.AddAce(newDaclPtr, Win32.ACL_REVISION, i, ptrAce, ace.Header.AceSize));
					}

					// Move the pointer to the next ACE in the original DACL.
					ptrAce = (IntPtr)(ptrAce.ToInt64() + ace.Header.AceSize);
				}


				// 3n. Pust the new ACE entry at the end of the DACL.
				if (!isAceAlreadyInDACL)
				{
					// Index AceCount places the new entry after all copied ones, so the grant
					// comes last.
					Win32.CheckResult(Win32.AddAce(newDaclPtr, Win32.ACL_REVISION, daclSizeInfo.AceCount, ptrNewAccessEntry, newAccessEntry.Header.AceSize));

				}

				// 3o. Copy the info to the new security descriptor.
				Win32.CheckResult(Win32.SetSecurityDescriptorDacl(
					ptrSidBytes,
					daclPresent,
					newDaclPtr,
					daclDefaulted));

				// Step 4. The new security descriptor we have created is not a self-relative one. 
				// Fix this.
				uint spLength = Win32.GetSecurityDescriptorLength(ptrSidBytes);
				// GetSecurityDescriptorLength gives the size of the self-relative form. That form
				// packs owner, group and ACLs into one block that can be held as bytes.
				ptrNewSD = AllocBufferUM((int)spLength);
				Win32.CheckResult(Win32.MakeSelfRelativeSD(ptrSidBytes, ptrNewSD, ref spLength));

				// Step 5. Move the new security descriptor into a managed byte array.
				byte[] resultSD = new byte[spLength];
				Marshal.Copy(ptrNewSD, resultSD, 0, (int)spLength);

				// Step 6. free all the buffers we have allocated.
				Marshal.FreeHGlobal(ptrSD);
				// These are freed only after the self-relative copy, because the absolute
				// descriptor points into them.
				Marshal.FreeHGlobal(ptrSidBytes);
				Marshal.FreeHGlobal(aclSizeInformationPtr);
				Marshal.FreeHGlobal(ptrNewAccessEntry);
				Marshal.FreeHGlobal(newDaclPtr);
				Marshal.FreeHGlobal(ptrNewSD);

				// Step 7. Return the new most wonderful security descriptor to it's creator.
				return resultSD;
			}
			catch (Exception ex)
			{
				// Any failure above surfaces as this exception, with the cause as the inner
				// exception.
				throw new Exception("Error constructing security Descriptor ", ex);
			}
		}

		///
		/// We need to handle different situations for Localhost / domain and non-domained entities.
		///
		public static byte[] LookupAnonymousSid()
		{

			/// Prepare temporary buffers.
			uint cbSid = 128;   // initial allocation attempt
			// 128 bytes is more than any SID needs. CreateWellKnownSid lowers cbSid to the real
			// length, which sizes the returned array. The anonymous SID needs no domain SID, so a
			// null domain pointer is passed.
			IntPtr ptrSid = AllocBufferUM(128);

			// Try to Lookup the SID.
			Win32.CreateWellKnownSid(WELL_KNOWN_SID_TYPE.WinAnonymousSid,
						(IntPtr)0,
						ptrSid,
						ref cbSid);

			// Copy the data into managed structures.
			byte[] Sid = new byte[(int)cbSid];
			Marshal.Copy(ptrSid, Sid, 0, (int)cbSid);

			// Free temporary buffers.
			Marshal.FreeHGlobal(ptrSid);

			return Sid;

		}

		///
		/// We need to handle different situations for Localhost / domain and non-domained entities.
		///
		public static byte[] LookupSid(string userName, string machineName)
		{

			/// Prepare temporary buffers.
			uint cbSid = 0;
			uint cchReferencedDomainName = 0;
			SID_NAME_USE peUse;

			// This first call uses null buffers only to learn the needed sizes, so it is expected
			// to fail with ERROR_INSUFFICIENT_BUFFER.
			Win32.LookupAccountName(machineName, userName, (IntPtr)0, ref cbSid, (IntPtr)0, ref cchReferencedDomainName, out peUse);
			uint lastError = Win32.GetLastError();

			switch (lastError)
			{
				// Success with empty buffers means no sizes were reported, so it is treated as an
				// error.
				case 0:
					throw new InvalidOperationException("Unexpected return code from Win32 LookupAccountName function");

				case Win32.ERROR_INSUFFICIENT_BUFFER:
					/// For some reason Win32.LookupAccountName overflows the buffer with DomainName,
					/// so the domain name buffer is doubled.
					cchReferencedDomainName = cchReferencedDomainName * 2;

					char[] ReferencedDomainName = new char[cchReferencedDomainName]; // Temporary buffer
					byte[] Sid = new byte[(int)cbSid];   // Temporary buffer

					IntPtr ptrReferencedDomainName = AllocBufferUM((int)cchReferencedDomainName);
					IntPtr ptrSid = AllocBufferUM((int)cbSid);

					// The second call rewrites cbSid with the actual SID length, which bounds the
					// copy below.
					Win32.CheckResult(Win32.LookupAccountName(machineName, userName, ptrSid, ref cbSid, ptrReferencedDomainName,
												ref cchReferencedDomainName, out peUse));

					try
					{
						Marshal.Copy(ptrReferencedDomainName, ReferencedDomainName, 0, (int)cchReferencedDomainName);
						Marshal.Copy(ptrSid, Sid, 0, (int)cbSid);

						Marshal.FreeHGlobal(ptrReferencedDomainName);
						Marshal.FreeHGlobal(ptrSid);
					}
					catch (Exception ex)
					{
						throw new Exception(String.Format("Error discovering SID for the {0} account", userName), ex);
					}

					return Sid;

				default:
					Win32.ThrowLastError();
					break;
			}
			// Reached only if ThrowLastError returns.
			return (byte[])null;
		}
	}
}
