namespace LORLEVEX.PresentationModels
{
    /// <summary>
    /// All the ViewModels for UDC are in the LORLEVEX.PresentationModels.ViewModels namespace.
    /// The ViewModels manage both UI interaction and validation.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
