namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// A part that links to a help topic.
    /// </summary>
    public interface IAcfHelpLinkedPart : IAcfHelpLinkInfo, IAcfPart
    {
        new string HelpLink { get; }
        new AcfHelpLinkFormat HelpLinkFormat { get; }
    }
}
