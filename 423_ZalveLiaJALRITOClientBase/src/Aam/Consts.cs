using System;

namespace ZalveLia.JALRITO.Aam
{
    /// <summary>
    /// Identifiers that the workbench's features are registered under in the feature matrix.
    /// </summary>
    public static class Consts
    {
        /// <summary>
        /// The workbench package that exposes its features (no file gives its GUID: this one is
        /// new).
        /// </summary>
        public static readonly Guid GuidCCWPkg = new Guid("85fb44d8-2016-4a5e-884d-cbe685136301");
    }
}
