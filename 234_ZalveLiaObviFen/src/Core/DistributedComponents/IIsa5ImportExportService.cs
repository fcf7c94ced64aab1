namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    using ZalveLia.Acf.Core.DistributedComponents;
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using ZalveLia.Acf;

    /// <summary>
    /// Members take implicit values by position, so CopyOf is 0 and is what an unset field or
    /// default(DuplicatePouAction) holds; reordering changes stored or passed numeric values.
    /// </summary>
    public enum DuplicatePouAction
    {
        CopyOf,
        Skip,
        Replace,
        // Overwriting after a warning (103's service) has no counterpart, so the next value is taken.
        OverwriteWithWarning = 3,
    }

    /// <summary>
    /// Each member is a distinct power of two so callers can combine them with |; a new single
    /// member needs the next free bit, 4096.
    /// </summary>
    [Flags]
    public enum ImportExportContent
    {
        Project = 1,
        Configurations = 2,
        Resources = 4,
        UserPrograms = 8,
        UserFunctions = 16,
        UserFunctionBlocks = 32,
        UserDataTypes = 64,
        UserDefinedWords = 128,
        UserGlobalVariables = 256,
        UserLocalVariables = 512,
        UserInterrupts = 1024,
        IoSymbols = 2048,
        /// <summary>
        /// Composite masks group related members. UserPous is 8 | 16 | 32 = 56.
        /// </summary>
        UserPous = UserPrograms | UserFunctions | UserFunctionBlocks,
        UserVariables = UserGlobalVariables | UserLocalVariables,
        /// <summary>
        /// Addition gives the same result as | here only because the operands share no bits: 56 +
        /// 64 + 768 + 1024 + 128 = 2040. Adding an overlapping operand would carry into other bits.
        /// Project, Configurations, Resources and IoSymbols stay outside this mask.
        /// </summary>
        UserElements = UserPous + UserDataTypes + UserVariables + UserInterrupts + UserDefinedWords,
        /// <summary>
        /// Retain variables (103's service) have no counterpart, so they take the next free bit.
        /// </summary>
        RetainVariables = 4096,
        ALL_ = Project | Configurations | Resources | UserElements | IoSymbols | RetainVariables,
    }

    /// <summary>
    /// The fixed Guid identifies the interface for COM-style lookups, so it must stay unchanged
    /// while the members keep their signatures.
    /// </summary>
    [Guid("147F946E-28DD-4CAE-8EED-C5A22477E75D")]
    public interface IIsa5ImportExportService
    {
        /// <summary>
        /// Exports the register content to a ZIP 
        /// </summary>
        /// <seealso cref="IAcfBinder"/>
        /// <param name="outputFile">zip file.</param>
        /// <param name="rootElementToExport">root element to export.</param>
        /// <param name="options">first/reference/binding element.</param>
        /// <param name="errorMessageWriter">output text writer used to store error messages returned by the method call.</param>
        /// <returns>true if the save is successful; otherwise returns false.</returns>
        bool Export(string outputFile, IAcfServiceProviderElement rootElementToExport, ImportExportOptions options, TextWriter errorMessageWriter);

        /// <summary>
        /// Exports the register content to a ZIP 
        /// </summary>
        /// <seealso cref="IAcfBinder"/>
        /// <param name="stream">zip stream.</param>
        /// <param name="rootElementToExport">root element to export.</param>
        /// <param name="options">first/reference/binding element.</param>
        /// <param name="errorMessageWriter">output text writer used to store error messages returned by the method call.</param>
        /// <returns>true if the save is successful; otherwise returns false.</returns>
        bool Export(Stream stream, IAcfServiceProviderElement rootElementToExport, ImportExportOptions options, TextWriter errorMessageWriter);

        /// <summary>
        /// Imports a file which contains a IAcfRegister content.
        /// </summary>
        /// <seealso cref="IAcfBinder"/>
        /// <param name="inputFile">Zip file.</param>
        /// <param name="rootDestinationElement">Destination element (IAcfProject, IAcfConfiguration...)</param>
        /// <param name="options">first/reference/binding element.</param>
        /// <param name="errorMessageWriter">output text writer used to store error messages returned by the method call.</param>
        /// <returns>true if the load is successful; otherwise returns false.</returns>
        bool Import(string inputFile, IAcfServiceProviderElement rootDestinationElement, ImportExportOptions options, TextWriter errorMessageWriter);

        /// <summary>
        /// Imports a stream which contains a IAcfRegister content.
        /// </summary>
        /// <seealso cref="IAcfBinder"/>
        /// <param name="stream">Zip stream.</param>
        /// <param name="rootDestinationElement">Destination element (IAcfProject, IAcfConfiguration...)</param>
        /// <param name="options">first/reference/binding element.</param>
        /// <param name="errorMessageWriter">output text writer used to store error messages returned by the method call.</param>
        /// <returns>true if the load is successful; otherwise returns false.</returns>
        bool Import(Stream stream, IAcfServiceProviderElement rootDestinationElement, ImportExportOptions options, TextWriter errorMessageWriter);
         
    }
}
