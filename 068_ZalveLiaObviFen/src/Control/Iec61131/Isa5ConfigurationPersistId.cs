namespace ZalveLia.ObviFen.Control.Iec61131
{
    using System;
    using System.Linq;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf;

    /// <summary>
    /// Implement a persistent identifier of a configuration in a database.
    /// </summary>
    [Serializable]
    public class Isa5ConfigurationPersistId : Isa5RowPersistId
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5ConfigurationPersistId"/> class.
        /// </summary>
        /// <param name="refId">The reference id of the database.</param>
        public Isa5ConfigurationPersistId(int refId)
            : base(refId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5ConfigurationPersistId"/> class.
        /// </summary>
        public Isa5ConfigurationPersistId()
            : this(0)
        {
        }


        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // For example, an identifier whose base text is 7 prints as CONFIG[7].
            return "CONFIG[" + base.ToString() + "]";
        }

        #region IAcfPersistId

        /// <summary>
        /// Returns a row only when exactly one configuration has the reference id; none or several
        /// give null.
        /// </summary>
        internal static ProjectStructure.ConfigurationsRow FindRow(ProjectStructure database, int refId)
        {
            var found = from configuration in database.Configurations where configuration.RowState != System.Data.DataRowState.Deleted && configuration.RefConfiguration == refId select configuration;

            if (found.Count() != 1)
            {
                return null;
            }

            return found.First();
        }

        /// <summary>
        /// Binds the element identified by this identifier to the specified root.
        /// </summary>
        /// <param name="root">The document to lookup for.</param>
        /// <returns>
        /// The element if found, otherwise <c>null</c>.
        /// </returns>
        public override IAcfElement BindCore(IAcfLibrary root)
        {
            if (root == null) return null;

            // A root that does not wrap a database makes the cast give null and the call throw
            // NullReferenceException.
            ProjectStructure p = (root as ZalveLia.ObviFen.IIsa5DatabaseWrapper).GetDatabase();

            if (p == null) return null;

            ProjectStructure.ConfigurationsRow row = FindRow(p, RefId);

            // No row, or an ambiguous match, binds to nothing.
            if (row == null) return null;

            return row.GetWrapper();
        }
        #endregion
    }
}
