/*
 * Turns a help-link string into an Isa5HelpLink holding the text after a "[CONTEXT2]" or
 * "[CONTEXT]" prefix and a link format, with the prefix matched regardless of case.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using System;

namespace ZalveLia.ObviFen
{
    public class Isa5HelpLinkConverter
    {
        public static IAcfHelpLinkedPart GetAcfHelpLink(string helpLink)
        {
            return GetAcfHelpLink(helpLink, string.Empty);
        }

        public static IAcfHelpLinkedPart GetAcfHelpLink(string helpLink, string defaultHelpLink)
        {
            var helpCase = helpLink.ToUpper();
            string context = string.Empty;
            AcfHelpLinkFormat format = AcfHelpLinkFormat.Topic;
            // The prefix is matched on the upper-cased copy, but the text is cut from the
            // original. Example: "[context]abc" gives "abc" with URL format.
            if (helpCase.StartsWith("[CONTEXT2]", StringComparison.Ordinal))
            {
                context = helpLink.Substring("[CONTEXT2]".Length);
                format = AcfHelpLinkFormat.Topic;
            }
            else if (helpCase.StartsWith("[CONTEXT]", StringComparison.Ordinal))
            {
                context = helpLink.Substring("[CONTEXT]".Length);
                format = AcfHelpLinkFormat.URL;
            }
            else
            {
                format = AcfHelpLinkFormat.None;
            }

            // With no prefix, or with a prefix and nothing after it, the default link is used as a
            // topic. So the None format set above never reaches the result.
            if (string.IsNullOrEmpty(context))
            {
                context = defaultHelpLink;
                format = AcfHelpLinkFormat.Topic;
            }

            var link = new Isa5HelpLink(context, format);
            return link;
        }
    }
}
