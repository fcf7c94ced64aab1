namespace ZalveLia.ObviFen.Core.Authoring
{
    using System.Drawing;
    using System.IO;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.DistributedComponents;

    /// <summary>
    /// Defines the Isa5SourceCodeGenerator interface.
    /// </summary> 
    public interface IIsa5SourceCodeGenerator : ZalveLia.Acf.Core.Authoring.IAcfTextGenerator
    {
        /// <summary>
        /// Generates a textual buffer describing the source code of a given element.
        /// </summary>
        /// <param name="options">The options defining the generation criteria.</param>
        /// <param name="coordinateFactor">The descriptor of graphs.</param>
        /// <param name="lastGenerator">An optional pointer to the previous IAcfTextGenerator in the chain. 
        /// This reference may be useful for relay transfers.</param>
        /// <param name="element">The element to be described textually. 
        /// If the value is null, the root element will be used instead.</param>
        /// <param name="writer">The TextWriter in which the text will be stored.</param>
        void GenerateSourceCode(Isa5SourceCodeGeneratorOptions options, Point coordinateFactor, IAcfTextGenerator lastGenerator, IAcfElement element, TextWriter writer);               

        /// <summary>
        /// Gets a value indicating whether the target source code contains the signature.
        /// If true then call for Top and Bottom the method GetSignatureTop and GetSignatureBottom.
        /// </summary>
        bool IsSignatureProvided { get; }

        /// <summary>
        /// Gets signature top.
        /// Warning: If IsSignatureProvided is false then string empty is returned.
        /// </summary>
        /// <returns>signature.</returns>
        string GetSignatureTop();

        /// <summary>
        /// Gets signature bottom.
        /// Warning: If IsSignatureProvided is false then string empty is returned.
        /// </summary>
        /// <returns>signature.</returns>
        string GetSignatureBottom();
    }
}
