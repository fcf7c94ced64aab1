namespace SELDALOR.CrossReferenceBrowserPackage
{
    /// <summary>
    /// Service type under which the package offers ICrossReferenceDataService in the shell.
    /// </summary>
    public interface SCrossReferenceDataService
    {
    }
}
