namespace SELDALOR.CrossReferenceBrowserPackage
{
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Workbench.Internal.CrossReference;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Interface for collecting cross reference information
    /// </summary>
    public interface ICrossReferenceCollector : IDisposable
    {
        /// <summary>
        /// This method wraps the CrossReferenceCollector.CollectCrossReference.
        /// This filters out the unsupported languages and builds the program data
        /// for cross reference search.
        /// Need to go through this wrapper, instead of using CrossReferenceCollector directly 
        /// </summary>
        /// <param name="solution">Solution for which cross reference collection is done</param>
        /// <returns>Solution cross reference</returns>
        IEnumerable<IWbCrossReference> CollectCrossReference(IAcfSolution2 solution);
    }
}
