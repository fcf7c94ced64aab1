namespace ZalveLia.ObviFen.DeviceManagement
{
    using System;
    using System.Data;

    using ZalveLia.Acf;

    using TargetFeatureSupportRow = ZalveLia.ObviFen.ProjectStructure.TargetFeatureSupportRow;

    /// <summary>
    /// Represents a target feature.
    /// </summary>
    public sealed class Isa5TargetFeature : AcfSymbolicElement, IIsa5TargetFeature, IIsa5DatabaseWrapper
    {
        /// <summary>
        /// Row in the TargetFeatureSupport table; must be set through SetRow before any other
        /// member is used.
        /// </summary>
        private TargetFeatureSupportRow _row;

        /// <summary>
        /// Sets the row.
        /// </summary>
        /// <param name="row">The row.</param>
        internal void SetRow(TargetFeatureSupportRow row)
        {
            lock (SyncRoot)
            {
                _row = row;
            }
        }

        /// <summary>
        /// Gets the row.
        /// </summary>
        /// <returns>The row.</returns>
        internal TargetFeatureSupportRow GetRow()
        {
            return _row;
        }

        /// <summary>
        /// Gets the name of the core.
        /// </summary>
        /// <returns>The name of the core.</returns>
        protected override string GetNameCore()
        {
            lock (SyncRoot)
            {
                // When the definition row is missing, the name falls back to the enum member whose
                // value equals RefTargetFeatureDefinition; a value with no matching member yields
                // null.
                return _row.TargetFeatureDefinitionRow == null
                    ? Enum.GetName(typeof(Isa5TargetFeatureDefinition), _row.RefTargetFeatureDefinition)
                    : _row.TargetFeatureDefinitionRow.Name;
            }
        }

        /// <summary>
        /// Sets the name of the core.
        /// </summary>
        /// <param name="newName">The newName.</param>
        protected override void SetNameCore(string newName)
        {
            // Feature names come from their definition, so renaming is refused.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public bool IsSupported
        {
            get
            {
                lock (SyncRoot)
                {
                    // Reads the non-nullable typed column; a DBNull value there throws
                    // StrongTypingException.
                    return _row.IsSupported;
                }
            }

            set
            {
                lock (SyncRoot)
                {
                    _row.IsSupported = value;
                }
            }
        }

        /// <summary>
        /// Gets the database.
        /// </summary>
        /// <returns>The database.</returns>
        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            ProjectStructure rc;

            lock (SyncRoot)
            {
                // Cast assumes the row lives in a ProjectStructure DataSet.
                rc = (ProjectStructure)_row.Table.DataSet;
            }

            return rc;
        }
    }
}
