/*
 * Identifies a target row by its integer reference and resolves it back to the live target object.
 * BindCore walks from the library to its database, searches the Target table for a row with that
 * reference and returns the row's wrapper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.DeviceManagement
{
    [Serializable]
    public class Isa5TargetPersistId : Isa5RowPersistId
    {
        public Isa5TargetPersistId(int refId)
            : base(refId)
        {
        }

        /// <summary>
        /// If the base string is "7", the result is "TARGET[7]".
        /// </summary>
        public override string ToString()
        {
            return "TARGET[" + base.ToString() + "]";
        }

        #region [Static Members]

        /// <summary>
        /// Find the TargetRow compatible with refId contained in database
        /// </summary>
        /// <param name="database">database to search into</param>
        /// <param name="refId">refId to search for</param>
        /// <returns>compatible TargetRow</returns>
        private static ZalveLia.ObviFen.ProjectStructure.TargetRow FindRow(
            ZalveLia.ObviFen.ProjectStructure database, int refId)
        {
            // Rows in the Deleted state are skipped; if several rows share the reference, the
            // first in table order wins.
            IEnumerable<ZalveLia.ObviFen.ProjectStructure.TargetRow> objs =

                from pou in database.Target

                where (pou.RowState != DataRowState.Deleted
                    && pou.RefTarget == refId)

                select pou;

            return objs.FirstOrDefault();
        }
        #endregion

        #region [IAcfAssemblyPersistId Members]

        /// <summary>
        /// Returns null rather than throwing at each failed step: no library, a library that is not
        /// a database wrapper, no database, or no live row with this reference.
        /// </summary>
        public override IAcfElement BindCore(IAcfLibrary root)
        {
            if (root == null)
                return null;

            IIsa5DatabaseWrapper wrapper = root as IIsa5DatabaseWrapper;

            if (wrapper == null)
                return null;

            ZalveLia.ObviFen.ProjectStructure database = wrapper.GetDatabase();

            if (database == null)
                return null;

            ZalveLia.ObviFen.ProjectStructure.TargetRow row = FindRow(database, this.RefId);

            return row != null ? row.GetWrapper() : null;
        }
        #endregion
    }

}
