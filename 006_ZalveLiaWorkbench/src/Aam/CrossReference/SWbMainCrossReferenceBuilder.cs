namespace ZalveLia.Workbench.Aam.CrossReference {
    /// <summary>
    /// Service type under which the workbench offers its main cross reference builder in the shell.
    /// </summary>
    public interface SWbMainCrossReferenceBuilder {
    }
}
