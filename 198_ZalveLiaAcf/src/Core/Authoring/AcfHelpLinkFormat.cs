using ZalveLia.Acf.Aam.Globalization;
using ZalveLia.Acf.ComponentModel;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Specifies the format of a help link.
    /// </summary>
    public enum AcfHelpLinkFormat
    {
        /// <summary>
        /// Indicates that the help link is a native VS.NET help link type: help1.x link.
        /// </summary>
        Help1,

        /// <summary>
        /// Indicates that the help link is a native VS.NET help link type: help2.x link.
        /// </summary>
        Help2,
        
        /// <summary>
        /// Indicates that the help link is a URL link.
        /// </summary>
        URL,

        /// <summary>
        /// Indicates that the help link is a URL external viewer.
        /// </summary>
        ExternalViewer,

        /// <summary>
        /// Indicates that the help link is plain text.
        /// </summary>
        Plain,

        /// <summary>
        /// A help topic, and a plain help link, as the dictionary collections (144) give them; no
        /// file gives their values, so the next free ones are taken.
        /// </summary>
        Topic,
        HelpLink,
        // No link (next free value).
        None = HelpLink + 1
    }
}
