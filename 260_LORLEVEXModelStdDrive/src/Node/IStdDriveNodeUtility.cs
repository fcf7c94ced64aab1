namespace LORLEVEX.Model.StdDrive.Node
{
    using System.Collections.Generic;
    using Core;
    using Utilities;
    using Utilities.Message;

    /// <summary>
    /// Utilities that can be invoked from the main menu of the device.
    /// </summary>
    public interface IStdDriveNodeUtility : INodeUtility
    {
        /// <summary>
        /// Create the language Databases
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="langs">The languages in the list that should be recreated. </param>
        /// <param name="forceRecreate">if set to <c>true</c> [force recreate].</param>
        void CreateLanguageDbs(TaskToken token, IConnection connection, IList<StdDriveLanguage> langs, bool forceRecreate);

        /// <summary>
        /// Retrieves the language name from the module context data
        /// </summary>
        /// <param name="port">module to query</param>
        /// <returns>Language name</returns>
        string GetModuleName(IModule port);

        /// <summary>
        /// Find the highest revision for the device within the major.
        /// </summary>
        /// <param name="id">The device id seeking a database for.</param>
        /// <param name="idWithDatabase">When this method returns, contains the id for the device with the highest
        /// revision above the one provided, false if there is none in the major.</param>
        /// <returns>Indication of whether an approximate match was found.</returns>
        bool TryGetApproxExistingDb(DraroVioId id, out DraroVioId idWithDatabase);

        /// <summary>
        /// Generates a description string for the device provided
        /// </summary>
        /// <param name="port">module to query</param>
        /// <param name="includeRating">whether to include rating in description</param>
        /// <returns>Device description</returns>
        string GetDescription(IModule port, bool includeRating);

        /// <summary>
        /// Generates a description string for the device with the ID provided
        /// </summary>
        /// <param name="id">ID of the device</param>
        /// <param name="includeRating">whether to include rating in description</param>
        /// <returns>Device description</returns>
        string GetDescription(DraroVioId id, bool includeRating);

        /// <summary>
        /// Generates a catalog description string for the device with the ID provided, leveraging
        /// the field names used in catalogs such as "Frame" and "Type"
        /// </summary>
        /// <param name="id">ID of the device</param>
        /// <param name="includeRating">whether to include rating in description</param>
        /// <returns>Device catalog description</returns>
        string GetCatalogDescription(DraroVioId id, bool includeRating);

        /// <summary>
        /// Determines whether id has multiple and distinct config codes (alternative part numbers)
        /// </summary>
        /// <param name="id"></param>
        /// <returns>True if multiple config codes available</returns>
        bool IdHasMultipleConfigCodes(DraroVioId id);
    }
}
