/*
 * Turns a target return code into display text. The one method switches over the eighteen
 * IsaReturnedCheck members that have a message in TargetReturnedCode and returns that message.
 * Every other byte value, named or not, falls to the default branch and comes back as two
 * upper-case hex digits after a fixed prefix.
 */
using System;

namespace ZalveLia.Opc.Api
{
	public static class TargetReturnedCodeManager
	{
		/// <summary>
		/// Keeps no state and has no side effects. A member with no message, such as
		/// ISA_RC_NET_ERROR, still gets text back rather than an exception.
		/// </summary>
		public static string GetTargetReturnedCodeText(IsaReturnedCheck rc)
		{
			switch (rc)
			{
				case IsaReturnedCheck.ISA_RC_SUCCESSFUL:
					return TargetReturnedCode.ISA_RC_SUCCESSFUL;
				case IsaReturnedCheck.ISA_RC_SRV_BADRESNUM:
					return TargetReturnedCode.ISA_RC_SRV_BADRESNUM;
				case IsaReturnedCheck.ISA_RC_INTERNAL:
					return TargetReturnedCode.ISA_RC_INTERNAL;
				case IsaReturnedCheck.ISA_RC_RQFAILED:
					return TargetReturnedCode.ISA_RC_RQFAILED;
				case IsaReturnedCheck.ISA_RC_MDFNOTINIT:
					return TargetReturnedCode.ISA_RC_MDFNOTINIT;
				case IsaReturnedCheck.ISA_RC_MDFNOMODIF:
					return TargetReturnedCode.ISA_RC_MDFNOMODIF;
				case IsaReturnedCheck.ISA_RC_CORRUPTMODULE:
					return TargetReturnedCode.ISA_RC_CORRUPTMODULE;
				case IsaReturnedCheck.ISA_RC_BADTGTNAME:
					return TargetReturnedCode.ISA_RC_BADTGTNAME;
				case IsaReturnedCheck.ISA_RC_BADMODNAME:
					return TargetReturnedCode.ISA_RC_BADMODNAME;
				case IsaReturnedCheck.ISA_RC_BADRDBCRC:
					return TargetReturnedCode.ISA_RC_BADRDBCRC;
				case IsaReturnedCheck.ISA_RC_BADRESNAME:
					return TargetReturnedCode.ISA_RC_BADRESNAME;
				case IsaReturnedCheck.ISA_RC_MDFBADPOUOBJ:
					return TargetReturnedCode.ISA_RC_MDFBADPOUOBJ;
				case IsaReturnedCheck.ISA_RC_MDFNOTALLOWED:
					return TargetReturnedCode.ISA_RC_MDFNOTALLOWED;
				case IsaReturnedCheck.ISA_RC_SPCSAVE:
					return TargetReturnedCode.ISA_RC_SPCSAVE;
				case IsaReturnedCheck.ISA_RC_MDFSAVENOCODE:
					return TargetReturnedCode.ISA_RC_MDFSAVENOCODE;
				case IsaReturnedCheck.ISA_RC_MDFMEMTOOSHORT:
					return TargetReturnedCode.ISA_RC_MDFMEMTOOSHORT;
				case IsaReturnedCheck.ISA_RC_RESTRICTED_ACCESS_DENIED:
				return TargetReturnedCode.ISA_RC_RESTRICTED_ACCESS_DENIED;
				case IsaReturnedCheck.ISA_RC_BADKERSTATE:
					return TargetReturnedCode.ISA_RC_BADKERSTATE;
				default:
					{
						// Casting to Enum allows ToString with the "X" format, which for a
						// byte-backed enum already gives two hex digits. ISA_RC_NET_ERROR (0x20)
						// gives "Returned Code: 20", and an unnamed 0xFF gives "Returned Code:
						// FF".
						return "Returned Code: " + ((Enum)rc).ToString("X").PadLeft(2, '0');
					}
			}
		}
	}
}
