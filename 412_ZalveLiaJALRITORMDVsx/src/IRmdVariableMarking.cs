using ZalveLia.Acf.Control;

namespace ZalveLia.JALRITO.RMD.Vsx
{
    /// <summary>
    /// Run-mode-download (RMD) restriction marking of controller variables: a marked variable
    /// may not be changed by a run-mode download. The shell's RMD package registers it as a
    /// service under this type (AcfUtil.GetRmdVariableMarkingService asks the VS service
    /// provider for it).
    /// </summary>
    public interface IRmdVariableMarking
    {
        /// <summary>Marks the variable as restricted for run-mode download.</summary>
        void MarkVariable(IAcfVariable variable);

        /// <summary>Removes the run-mode-download restriction mark from the variable.</summary>
        void UnmarkVariable(IAcfVariable variable);

        /// <summary>Tells whether the variable carries the run-mode-download restriction mark.</summary>
        bool IsMarkedVariable(IAcfVariable variable);
    }
}
