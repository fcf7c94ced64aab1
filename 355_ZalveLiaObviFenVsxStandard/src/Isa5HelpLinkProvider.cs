/*
 * Forwards GetHelpLink unchanged to the base provider; Isa5LibraryStandard hands this type out as
 * its IAcfHelpLinkProvider.
 */
using System;
using ZalveLia.ObviFen.Core.Authoring;

namespace ZalveLia.ObviFen.Vsx.Standard
{
    public class Isa5HelpLinkProvider : Core.Authoring.Isa5HelpLinkProvider
    {
        public override string GetHelpLink(Type elementType, object elementKey)
        {
            return base.GetHelpLink(elementType, elementKey);
        }
    }
}
