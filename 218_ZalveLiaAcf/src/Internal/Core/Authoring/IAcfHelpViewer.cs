/*
 * Declares a help viewer that builds help link info from a link string and format, and then
 * displays it.
 */
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Internal.Core.Authoring
{
    public interface IAcfHelpViewer
    {
        void DisplayHelp(IAcfHelpLinkInfo linkInfo);
        IAcfHelpLinkInfo CreateHelpLinkInfo(string helpLink, AcfHelpLinkFormat helpLinkFormat);
    }

}
