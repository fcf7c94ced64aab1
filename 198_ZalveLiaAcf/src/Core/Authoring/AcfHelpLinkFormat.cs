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
        Plain
    }
}
