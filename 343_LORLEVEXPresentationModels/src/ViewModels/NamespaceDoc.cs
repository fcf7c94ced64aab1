/*
 * Declares an empty internal class with no members or behaviour.
 */
namespace LORLEVEX.PresentationModels.ViewModels
{
    internal class NamespaceDoc
    {
    }
}
