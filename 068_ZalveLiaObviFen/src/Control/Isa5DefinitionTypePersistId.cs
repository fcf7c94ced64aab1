/*
 * Resolves a persisted definition-type id back to its live wrapper by looking up the matching,
 * non-deleted row of the Definition_type table in the database the library root exposes.
 */
using System;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Control 
{
    /// <summary>
    /// Represents a Definition Type id based on a Refernce Id
    /// </summary>
    [Serializable]
    public class Isa5DefinitionTypePersistId : Isa5RowPersistId 
    {
        public Isa5DefinitionTypePersistId(Int32 refId) :base(refId) { }

        public override String ToString() 
        {
            // With a reference id of 7 this gives "DEFTYPE[REF:7]", because the base class
            // supplies the "REF:" part.
            return "DEFTYPE[" + base.ToString() + "]";
        }

        /// <summary>
        /// Skips rows marked Deleted and returns the first row whose RefDefType equals refId, or
        /// null when none matches.
        /// </summary>
        internal static  ProjectStructure.Definition_typeRow FindRow(ProjectStructure database, Int32 refId) 
        {
            var queryResults = from ProjectStructure.Definition_typeRow row 
                               in database.Definition_type 
                               where row.RowState != System.Data.DataRowState.Deleted && row.RefDefType == refId select row;
            return queryResults.FirstOrDefault(); 
        }

        /// <summary>
        /// Returns null, rather than throwing, when the root is null, is not a database wrapper,
        /// has no database, or holds no live row for RefId.
        /// </summary>
        public override IAcfElement BindCore(IAcfLibrary root)
        {
            if (root == null)
            {
                return null;
            }

            var databaseWrapper = root as IIsa5DatabaseWrapper;
            if (databaseWrapper == null)
            {
                return null;
            }

            ProjectStructure database = databaseWrapper.GetDatabase();

            if (database == null)
            {
                return null;
            }

            ProjectStructure.Definition_typeRow row = FindRow(database, RefId);
            if (row == null)
            {
                return null;
            }
            return row.GetWrapper();
        }
    }
}
