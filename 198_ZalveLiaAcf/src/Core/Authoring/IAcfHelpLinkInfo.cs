/*
 * Pairs a help link string with an AcfHelpLinkFormat value.
 */
namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfHelpLinkInfo
    {
        string HelpLink { get; }
        AcfHelpLinkFormat HelpLinkFormat { get; }
    }
}
