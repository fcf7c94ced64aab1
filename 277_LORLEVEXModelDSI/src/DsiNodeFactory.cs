using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Model.DSI.Properties;

namespace LORLEVEX.Model.DSI
{
    public static class DsiNodeFactory
    {
        /// <summary>
        /// Same as the overload below with no language restriction.
        /// </summary>
        public static Response<DsiId> GetIdWithDatabase( DsiId baseId, bool keepConfigCode, IEnumerable<int> validMajorRevs )
        {
            return GetIdWithDatabase( baseId, keepConfigCode, validMajorRevs, StdDriveLanguage.NextAvailable_Invalid );
        }
        /// <summary>
        /// Returns the first candidate from GetIdsWithDatabase, so the exact id wins when it has a
        /// database; otherwise an error result suggesting a database update.
        /// </summary>
        public static Response<DsiId> GetIdWithDatabase( DsiId baseId, bool keepConfigCode, IEnumerable<int> validMajorRevs, StdDriveLanguage language )
        {
            var revCfg = GetIdsWithDatabase( baseId, keepConfigCode, validMajorRevs, language ).FirstOrDefault( );
            if (revCfg.IsNull( ))
            {
                var result = new Result( "Unable to get database for anything close to the provided ID: " + baseId,
                                         Resources.NoDatabase_Header, Resources.NoDatabase_Message,
                                         new List<string>( ),
                                         new List<string> { Resources.UpdateDatabasesSolution } );
                return new Response<DsiId>( result );
            }

            // MinValue marks this response as computed rather than read from a device.
            return new Response<DsiId>( revCfg, System.DateTime.MinValue );
        }

        /// <summary>
        /// Lazily yields the base id first when it qualifies, then other catalogued revisions that
        /// have the language; null validMajorRevs allows every major revision.
        /// </summary>
        public static IEnumerable<DsiId> GetIdsWithDatabase( DsiId baseId, bool keepConfigCode, IEnumerable<int> validMajorRevs, StdDriveLanguage language )
        {
            HashSet<int> allMajor = null;
            if (validMajorRevs.IsNotNull( ))
            {
                allMajor = new HashSet<int>( validMajorRevs );
            }

            // First, check if the current rev & config code combination has a database.
            if (allMajor.IsNull( ) || allMajor.Contains( baseId.Version.Major ))
            {
                if (DatabasesV2.DoesDatabaseExist( baseId ))
                {
                    // Unspecified skips the language check only for the base id; the later loop
                    // still filters by the language as given.
                    if (language == StdDriveLanguage.NextAvailable_Invalid || StdDriveHelper.GetLanguagesWithDatabases(baseId).Contains(language))
                    {
                        yield return baseId;
                    }
                }
            }

            // Retrieve the node & ID info from the catalog so we can get about config code/rev combinations we need to search for
            var nodeResponse = ObjectCatalog.Default.GetNode( baseId, n => { } );
            if (!nodeResponse.Result.IsSuccess( ))
                yield break;

            var node = (IDsiNode)nodeResponse.Data;
            
            var familyLevel = node.Utility.IdHasMultipleConfigCodes( baseId );
            List<DsiId> allRevs;
            // Config codes may differ only when the family has several and the caller allows it.
            if (familyLevel && !keepConfigCode)
            {
                allRevs = DsiId.GetAllRevCfg( DatabasesV2.DefaultSearcher, baseId );
            }
            else
            {
                allRevs = DsiId.GetAllRev( DatabasesV2.DefaultSearcher, baseId );
            }

            // Never read below.
            var bestRev = new DsiId( new System.Version( 0, 0 ), node.LegalBrand, 0, 0 );

            // First, find all revs/cfg combinations with the desired language.  This cannot be done in the
            // next loop because we need to be sure that any of this list is actually better than the current rev/cfg
            var allRevsWithLanguage = new List<DsiId>();
            foreach (var rev in allRevs)
            {
                if (StdDriveHelper.GetLanguagesWithDatabases(rev).Contains(language))
                {
                    allRevsWithLanguage.Add( rev );
                }
            }

            // Find the next most recent rev/cfg with the provided language
            foreach (var rev in allRevsWithLanguage)
            {
                if (allMajor.IsNotNull( ) && !allMajor.Contains( rev.Version.Major ))
                    continue;

                // Skipped so the base id is not returned twice.
                if (rev == baseId)
                    continue;

                yield return rev;
            }
        }
    }
}
