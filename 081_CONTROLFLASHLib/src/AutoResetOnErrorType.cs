/*
 * Two-value COM enum whose values 0 and 1 turn automatic reset on error off and on.
 */
namespace CONTROLFLASHLib {
    using System.Runtime.InteropServices;
    
    
    [Guid("62D898B1-B4CF-11D4-9672-0050DAC86B52")]
    public enum AutoResetOnErrorType {
        
        cfAutoResetOnErrorDisabled = 0,
        
        cfAutoResetOnErrorEnabled = 1,
    }
}
