/*
 * Turns a target's IsaReturnedCheck code into display text. A code with an entry in the
 * TargetReturnedCode resources returns that localized string, looked up in
 * TargetReturnedCode.Culture or, when that is null, in the thread's current UI culture. Every
 * other code, whether named in the enum or not, is shown as its hexadecimal value.
 */
using System;

namespace ZalveLia.OPC.Globalization
{
    public class TargetReturnedCodeManager
    {
        /// <summary>
        /// Never fails on an unknown value: an integer cast to IsaReturnedCheck that matches no
        /// case still reaches the default branch.
        /// </summary>
        public static string GetTargetReturnedCodeText(IsaReturnedCheck RC)
        {
            switch (RC)
            {
                case IsaReturnedCheck.ISA_RC_SUCCESSFUL: return TargetReturnedCode.ISA_RC_SUCCESSFUL;
                case IsaReturnedCheck.ISA_RC_SRV_BADRESNUM: return TargetReturnedCode.ISA_RC_SRV_BADRESNUM;
                case IsaReturnedCheck.ISA_RC_INTERNAL: return TargetReturnedCode.ISA_RC_INTERNAL;
                case IsaReturnedCheck.ISA_RC_RQFAILED: return TargetReturnedCode.ISA_RC_RQFAILED;
                case IsaReturnedCheck.ISA_RC_MDFNOTINIT: return TargetReturnedCode.ISA_RC_MDFNOTINIT;
                case IsaReturnedCheck.ISA_RC_MDFNOMODIF: return TargetReturnedCode.ISA_RC_MDFNOMODIF;
                case IsaReturnedCheck.ISA_RC_CORRUPTMODULE: return TargetReturnedCode.ISA_RC_CORRUPTMODULE;
                case IsaReturnedCheck.ISA_RC_BADTGTNAME: return TargetReturnedCode.ISA_RC_BADTGTNAME;
                case IsaReturnedCheck.ISA_RC_BADMODNAME: return TargetReturnedCode.ISA_RC_BADMODNAME;
                case IsaReturnedCheck.ISA_RC_BADRDBCRC: return TargetReturnedCode.ISA_RC_BADRDBCRC;
                case IsaReturnedCheck.ISA_RC_BADRESNAME: return TargetReturnedCode.ISA_RC_BADRESNAME;
                case IsaReturnedCheck.ISA_RC_MDFBADPOUOBJ: return TargetReturnedCode.ISA_RC_MDFBADPOUOBJ;
                case IsaReturnedCheck.ISA_RC_MDFNOTALLOWED: return TargetReturnedCode.ISA_RC_MDFNOTALLOWED;
                case IsaReturnedCheck.ISA_RC_SPCSAVE: return TargetReturnedCode.ISA_RC_SPCSAVE;
                case IsaReturnedCheck.ISA_RC_MDFSAVENOCODE: return TargetReturnedCode.ISA_RC_MDFSAVENOCODE;
                case IsaReturnedCheck.ISA_RC_MDFMEMTOOSHORT: return TargetReturnedCode.ISA_RC_MDFMEMTOOSHORT;
                case IsaReturnedCheck.ISA_RC_RESTRICTED_ACCESS_DENIED: return TargetReturnedCode.ISA_RC_RESTRICTED_ACCESS_DENIED;
                case IsaReturnedCheck.ISA_RC_BADKERSTATE: return TargetReturnedCode.ISA_RC_BADKERSTATE;
                // These codes have no resource string, so they share the numeric fallback with the
                // default branch.
                case IsaReturnedCheck.ISA_RC_INVALIDREQUEST:
                case IsaReturnedCheck.ISA_RC_SPCALLOC:
                case IsaReturnedCheck.ISA_RC_SPCALLOCEXISTS:
                case IsaReturnedCheck.ISA_RC_BADPARAM:
                case IsaReturnedCheck.ISA_RC_BADRDCCVERS:
                case IsaReturnedCheck.ISA_RC_TGTNONSGMTD:
                default:
                    // Enum's X format pads to two hex digits per byte of the underlying type, so a
                    // byte-backed value 0x1A gives Returned Code: 1A and an int-backed one gives
                    // Returned Code: 0000001A.
                    return "Returned Code: " + ((Enum)RC).ToString("X").PadLeft(2, '0');
            }

        }
    }
}
