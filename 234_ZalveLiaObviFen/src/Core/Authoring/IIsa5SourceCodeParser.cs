namespace ZalveLia.ObviFen.Core.Authoring
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.DistributedComponents;

    /// <summary>
    /// Defines the Isa5SourceCodeParser interface.
    /// </summary>
    public interface IIsa5SourceCodeParser : ZalveLia.Acf.IAcfPart
    {
        /// <summary>
        /// Provides access to value of source code text.
        /// </summary> 
        string Text { get; set; }

        /// <summary>
        /// Provides an entry point to the ST compiler in which the input buffer must evaluate as a 
        /// valid ST code by calling the Text property.
        /// </summary>
        /// <returns>true if the code is valid, false otherwise. </returns>
        bool Parse();

        /// <summary>
        /// Provides access to the the contents of the merged code to be compiled.
        /// </summary>
        IAcfPouBody Content { get;}       
    }
}
