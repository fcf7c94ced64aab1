/*
 * Holds an empty internal class in this namespace, with no members.
 */
namespace LORLEVEX.WpfViews.ComponentViews
{
    internal class NamespaceDoc
    {
    }
}
