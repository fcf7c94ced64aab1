namespace ZalveLia.ObviFen.Control.Imperative
{
    using System.Collections.Generic;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;

    /// <summary>
    /// Defines the Isa5StatementTracer interface.
    /// <para></para>
    /// </summary>
    public interface IIsa5StatementTracer : ZalveLia.Acf.IAcfPart
    {
        /// <summary>
        /// Provides in a Statement Tracer the only way to trace those elements that make up 
        /// an IAcfLanguageContainer object.
        /// An element tracer, is like a visitor: it can allow only one language construct.
        /// </summary>
        /// <param name="languageContainer"></param>
        /// <returns>returns elements</returns>
        IEnumerable<IAcfPart> Trace(IAcfLanguageContainer languageContainer);
    }
}
