namespace ZalveLia.Acf.Core.Shell
{
    using System;
    using System.Drawing;

    /// <summary>
    /// Every member here is read-only module metadata, and all of it except Image and File is plain
    /// text.
    /// </summary>
    public interface IAcfModuleInfo
    {
        /// <summary>
        /// The description of the module.
        /// </summary>
        String Description { get; }

        /// <summary>
        /// The title of the module.
        /// </summary>
        String Title { get; }

        /// <summary>
        /// The trademark of the module.
        /// </summary>
        String Trademark { get; }

        /// <summary>
        /// The image of this module.
        /// </summary>
        Icon Image { get; }

        /// <summary>
        /// The file of the module.
        /// </summary>
        System.IO.FileInfo File { get; }

        /// <summary>
        /// The copyright of the module.
        /// </summary>
        String Copyright { get; }

        /// <summary>
        /// The company of the module.
        /// </summary>
        String Company { get; }

        /// <summary>
        /// The product name of the module (DLL).
        /// </summary>
        String Product { get; }

        /// <summary>
        /// The version of the module.
        /// </summary>
        String Version { get; }

        /// <summary>
        /// The licence of the module.
        /// </summary>
        String LicenseKey { get; }
    }
}
