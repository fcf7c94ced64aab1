namespace ZalveLia.ObviFen.Core.Authoring
{
    using System;
    using System.Runtime.InteropServices;
    using ZalveLia.Acf;

    /// <summary>
    /// Radiographie pour import Isa5.
    /// Choix actions : copyOf / Replace / Skip
    /// </summary>
    [Guid("B77BC2B5-D100-43b4-A214-6F8E4AFCCF30")]
    public interface IISa5ImportDialogService
    {
        /// <summary>
        /// Shows the import dialog.
        /// </summary>
        /// <param name="destination">The destination.</param>
        /// <param name="zipPath">The ZIP path.</param>
        /// <returns></returns>
        bool ShowImportDialog(IAcfServiceProviderElement destination, string zipPath);
    }
}
