namespace ZalveLia.Workbench.Aam.DebugVariableControl {

    /// <summary>
    /// The service type under which the shell offers the IWbDebugVariableControl (096, 366 ask for
    /// it by this type).
    /// </summary>
    public interface SWbDebugVariableControl {
    }
}
