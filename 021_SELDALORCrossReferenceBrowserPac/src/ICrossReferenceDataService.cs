namespace SELDALOR.CrossReferenceBrowserPackage
{
    using SELDALOR.CrossReferenceBrowserPackage.Model;
    using SELDALOR.CrossReferenceBrowserPackage.SolutionData;
    using System.Collections.Generic;
    using ZalveLia.Acf.Control;

    /// <summary>
    /// Interface for cross reference data service
    /// </summary>
    public interface ICrossReferenceDataService
    {
        /// <summary>
        /// Provides cross reference data, 
        /// </summary>
        /// <returns>Collection of cross reference information</returns>
        IEnumerable<CrossReferenceEntryModel> GetCrossReferences();

        /// <summary>
        /// Provides and cache solution data. 
        /// </summary>
        /// <returns>Solution item data</returns>
        SolutionItemData GetSolutionData();

        /// <summary>
        /// Provides unused elements
        /// </summary>
        /// <returns>Collection of unused elements</returns>
        IEnumerable<SymbolicElementModel> GetUnusedElements();

        /// <summary>
        /// Delete unused variables
        /// </summary>
        /// <param name="includeUdfbAndUdfVariables">If true, delete POU and UDFB argument both input and output variables otherwise ignore UDF Variables from input/output argument of POUs and UDFBs </param>
        void DeleteUnusedVariables(bool includeUdfbAndUdfVariables);

        /// <summary>
        /// Refresh the cached cross reference and solution data.
        /// Will be usefull when code changes affect the cross reference data - 
        /// for example: Addition, Deletion or renaming of tags and POUs
        /// </summary>
        void RefreshData();

        /// <summary>
        /// Occurs when cross reference and solution data is refreshed
        /// </summary>
        event System.EventHandler DataRefreshed;

        /// <summary>
        /// Clear the cache cross reference and solution data.
        /// Will be usefull when code changes affect the cross reference data - 
        /// for example: Addition, Deletion or renaming of tags and POUs
        /// </summary>
        void ClearData();

        /// <summary>
        /// Occurs when cache is cleared
        /// </summary>
        event System.EventHandler DataCleared;

        /// <summary>
        /// Gets a value which indicates whether locked POU exists or not
        /// </summary>
        bool HasLockedPous { get; }

        /// <summary>
        /// To get AnyUDFOrUDFBVariableExists value 
        /// </summary>
        bool AnyUDFOrUDFBVariableExists { get; }

        /// <summary>
        /// Gets locked POUs
        /// </summary>
        IEnumerable<IAcfPou> LockedPous { get; }

        /// <summary>
        /// Gets whether there is any PVC project with indirect reference or not  
        /// </summary>
        bool HasUnopenedPvcProjects { get; }

    }
}
