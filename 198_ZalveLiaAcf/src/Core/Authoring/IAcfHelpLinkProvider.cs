/*
 * Looks up help-link data for an element from two untyped arguments, an identifier and a key.
 */
namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfHelpLinkProvider
    {
        IAcfHelpLinkedPart GetHelpLink(object elementID, object elementKey);
    }
}
