namespace ZalveLia.Workbench.Aam.CrossReference {
    /// <summary>
    /// Service type under which a package offers the cross reference service in the shell.
    /// </summary>
    public interface SWbCrossReferenceService {
    }
}
