namespace LORLEVEX.PresentationModels.Repository
{
    /// <summary>
    /// This class only exists to provide documentation for a namespace (since you
    /// can't actually document a namespace itself).
    /// </summary>
    class NamespaceDoc
   {
    }
}
