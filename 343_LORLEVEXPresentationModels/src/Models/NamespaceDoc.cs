// ReSharper disable once CheckNamespace
namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// This class is here to hold the namespace documentation.
    /// </summary>
    class NamespaceDoc {}
}
