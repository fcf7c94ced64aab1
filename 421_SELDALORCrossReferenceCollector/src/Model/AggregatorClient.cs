/*
 * Holds a solution and takes part in MEF composition: the solution is exported and the current
 * cross-reference aggregator is imported.
 */
using System;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Internal.CrossReference;

namespace SELDALOR.CrossReferenceBrowserPackage.Model
{
    public class AggregatorClient
    {
        public AggregatorClient(IAcfSolution solution)
        {
            if (solution == null)
                throw new ArgumentNullException("solution");
            // The constructor rejects a null solution, so the exported value is never null.
            Solution = solution;
        }

        [System.ComponentModel.Composition.Export]
        public IAcfSolution Solution { get; private set; }

        /// <summary>
        /// Filled in by MEF composition; it stays null until this object has been composed.
        /// </summary>
        [System.ComponentModel.Composition.Import]
        public IWbCrossReferenceAggregator Current { get; private set; }
    }
}
