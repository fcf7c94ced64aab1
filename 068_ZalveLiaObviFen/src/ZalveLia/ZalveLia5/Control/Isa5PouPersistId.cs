/*
 * Identifies a POU by its integer reference id and binds it to the wrapper of the matching live
 * row in the library's project database. Binding returns null whenever the root, the database
 * wrapper, the database or the row is missing.
 */
using System;
using System.Data;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Control
{
    [Serializable]
    public class Isa5PouPersistId : Isa5RowPersistId
    {
        public Isa5PouPersistId(int refId)
            : base(refId)
        {
        }

        protected Isa5PouPersistId()
            :this(0)
        {
        }

        public override string ToString()
        {
            return "POU[" + base.ToString() + "]";
        }

        private static ProjectStructure.POUsRow FindRow(ProjectStructure database, int refId)
        {
            var rows = database.POUs.Where(
                pou =>
                pou.RowState != DataRowState.Deleted
                && pou.RefPOUs == refId);
            // When several live rows share the id, the first one is taken; zero matches give null.
            return rows.FirstOrDefault();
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

            var pou = row.GetWrapper();
            // Outer collections are set up before the POU is handed back to the caller.
            InitializeOuterCollectionsIfNecessary(pou);

            return pou;
        }

        /// <summary>
        /// Shared instance built through the protected constructor with reference id 0.
        /// </summary>
        public static readonly Isa5PouPersistId Undefined = new Isa5PouPersistId();
    }
}
