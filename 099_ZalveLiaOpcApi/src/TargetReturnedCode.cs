/*
 * Holds the readable message for each return code that has one. Every constant is named exactly
 * after an IsaReturnedCheck member, and TargetReturnedCodeManager returns it for that member.
 * Adding a message takes both a constant here and a matching case in that switch; otherwise the
 * code still falls back to hex text.
 */
namespace ZalveLia.Opc.Api
{
	public static class TargetReturnedCode
	{

		#region const
		public const string ISA_RC_SUCCESSFUL = "Successful";
		public const string ISA_RC_SRV_BADRESNUM = "Start Dialog attempt on wrong resource number";
		public const string ISA_RC_INTERNAL = "Internal error occured";
		public const string ISA_RC_RQFAILED = "Resquest has failed";
		public const string ISA_RC_BADKERSTATE = "kernel is not in appropriate state";
		public const string ISA_RC_BADMODNAME = "Module name mismatch";
		public const string ISA_RC_BADRDBCRC = "Database CRC mismatch";
		public const string ISA_RC_BADRESNAME = "Resource name mismatch";
		public const string ISA_RC_BADTGTNAME = "Target name mismatch";
		public const string ISA_RC_CORRUPTMODULE = "Downloaded data is not valid";
		public const string ISA_RC_MDFBADPOUOBJ = "Cannot update program (new objects within it)";
		public const string ISA_RC_MDFMEMTOOSHORT = "Not enough memory left for the modifications";
		public const string ISA_RC_MDFNOMODIF = "There is no new modifications to update";
		public const string ISA_RC_MDFNOTALLOWED = "The changes are not allowed";
		public const string ISA_RC_MDFNOTINIT = "Online modification is not initialized";
		public const string ISA_RC_MDFSAVENOCODE = "Cannot save modifications";
		public const string ISA_RC_SPCSAVE = "Space saving problem occured";
		public const string ISA_RC_RESTRICTED_ACCESS_DENIED = "Control over a restricted IXL command is denied";
		#endregion
	}
}
