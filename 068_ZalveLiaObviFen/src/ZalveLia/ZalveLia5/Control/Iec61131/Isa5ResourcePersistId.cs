/*
 * Identifies a resource by its integer reference id and resolves it back to a live element through
 * the library's project database. Binding goes from the library root to its database wrapper, then
 * to the database, then to the matching resource row, and returns that row's wrapper. Any step
 * that is missing yields null rather than an exception.
 */
using System;
using System.Data;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    [Serializable]
    public class Isa5ResourcePersistId : Isa5RowPersistId
    {
        public Isa5ResourcePersistId(int refId)
            : base(refId)
        {
        }

        public Isa5ResourcePersistId()
            : this(0)
        {
        }

        public override string ToString()
        {
            return "RES[" + base.ToString() + "]";
        }

        private ProjectStructure.ResourcesRow FindRow(ProjectStructure database, int refId)
        {
            var rows = database.Resources.Where(resource => !(resource.RowState == DataRowState.Deleted) && (resource.RefResource == refId));
            // Zero matches and ambiguous matches both give null, so two live rows sharing id 5
            // resolve to nothing.
            if (rows.Count() != 1)
            {
                return null;
            }

            return rows.First();
        }

        public override IAcfElement BindCore(IAcfLibrary root)
        {
            if (root == null)
            {
                return null;
            }

            var iIsa5DatabaseWrapper = root as IIsa5DatabaseWrapper;
            if (iIsa5DatabaseWrapper == null)
            {
                return null;
            }

            var database = iIsa5DatabaseWrapper.GetDatabase();
            if (database == null)
            {
                return null;
            }

            var row = FindRow(database, RefId);
            if (row == null)
            {
                return null;
            }

            return row.GetWrapper();
        }
    }
}
