namespace ZalveLia.ObviFen.DeviceManagement
{
    using System.Data;

    using ZalveLia.Acf;

    using TargetCustomFieldsRow = ZalveLia.ObviFen.ProjectStructure.TargetCustomFieldsRow;

    /// <summary>
    /// Represents a target CustomField.
    /// </summary>
    public sealed class Isa5TargetCustomField : AcfSymbolicElement, IIsa5TargetCustomField, IIsa5DatabaseWrapper
    {
        /// <summary>
        /// The field MaxUserMemory
        /// </summary>
        public const string MaxUserMemory = "MaxUsrMem";
        /// <summary>
        /// The field MaxUserDataMemory
        /// </summary>
        public const string MaxUserDataMemory = "MaxUserDataMem";
        /// <summary>
        /// The field MaxRetainMemory
        /// </summary>
        public const string MaxRetainMemory = "MaxRtMem";
        /// <summary>
        /// The field MaxUserCodeMemory
        /// </summary>
        public const string MaxUserCodeMemory = "MaxUserCodeMem";
        /// <summary>
        /// The field MaxEmbeddedFileSize
        /// </summary>
        public const string MaxEmbeddedFileSize = "MaxEmbeddedFileSize";
        /// <summary>
        /// The field ResourceLimit
        /// </summary>
        public const string ResourceLimit = "ResourceLimit";
        /// <summary>
        /// The field NetworkProtocol
        /// </summary>
        public const string NetworkProtocol = "NetworkProtocol";
        /// <summary>
        /// The field CatalogId
        /// </summary>
        public const string CatalogId = "CatalogId";
        /// <summary>
        /// The field FWOSVersion
        /// </summary>
        public const string FWOSVersion = "FWOSVersion";

        /// <summary>
        /// Backing row in the project's TargetCustomFields table; every member except GetRow and
        /// Dispose dereferences it, so SetRow must run before they are used.
        /// </summary>
        private TargetCustomFieldsRow _row;

        /// <summary>
        /// Sets the row.
        /// </summary>
        /// <param name="row">The row.</param>
        internal void SetRow(TargetCustomFieldsRow row)
        {
            // Writes to the row reference are taken under SyncRoot so readers holding the lock see
            // either the old or the new row, never a torn update.
            lock (SyncRoot)
            {
                _row = row;
            }
        }

        /// <summary>
        /// Gets the row.
        /// </summary>
        /// <returns>The row.</returns>
        internal TargetCustomFieldsRow GetRow()
        {
            // Read without the lock; callers may observe a row being replaced concurrently.
            return _row;
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:ZalveLia.Acf.AcfDisposableObject"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Dropping the reference detaches the wrapper from the DataSet; any member touched
            // after disposal throws NullReferenceException.
            _row = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets the name of the core.
        /// </summary>
        /// <returns>The name of the core.</returns>
        protected override string GetNameCore()
        {
            lock (SyncRoot)
            {
                // A DBNull FieldName is reported as an empty string rather than throwing, so an
                // unnamed field reads as "".
                return _row.IsFieldNameNull() ? string.Empty : _row.FieldName;
            }
        }

        /// <summary>
        /// Sets the name of the core.
        /// </summary>
        /// <param name="newName">The newName.</param>
        protected override void SetNameCore(string newName)
        {
            lock (SyncRoot)
            {
                // Assigning null here stores null in the typed row; the getter treats only DBNull
                // as empty.
                _row.FieldName = newName;
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            get
            {
                lock (SyncRoot)
                {
                    // Same rule as the name: a DBNull Value reads back as an empty string.
                    return _row.IsValueNull() ? string.Empty : _row.Value;
                }
            }

            set
            {
                lock (SyncRoot)
                {
                    _row.Value = value;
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
                // The owning DataSet is cast to ProjectStructure; a row whose table has been
                // removed from its DataSet gives a null DataSet and a null result.
                rc = (ProjectStructure)_row.Table.DataSet;
            }

            return rc;
        }

    }

}
