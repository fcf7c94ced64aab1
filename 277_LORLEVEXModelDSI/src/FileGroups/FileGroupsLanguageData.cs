/*
 * Holds the display names for a device's file groups: a record with a list of files, each file
 * with a name and a list of groups, each group with a name. All three levels are freezable;
 * freezing the root freezes every file and group and wraps each list with AsReadOnly. The lists
 * have getters only, so they are filled in place before freezing.
 * DsiFileGroupsClass.SetLanguageData reads Files by position, taking the item at index n-1 for
 * file instance n and an empty entry when the list is shorter.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.FileGroups
{
    /// <summary>
    /// represents language information about the file groups of a device
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Many classes in one file.")]
    public class FileGroupsLanguageData : RecordInfo
    {
        #region Fields

        /// <summary>
        /// No setter exists, so this list is the same object until OnFrozen replaces it with its
        /// AsReadOnly wrapper.
        /// </summary>
        private IList<FileGroupsLanguageFileData> m_files = new List<FileGroupsLanguageFileData>();
        #endregion

        #region Constructors/Finalizers

        /// <summary>
        /// Initializes a new instance of the <see cref="FileGroupsLanguageData"/> class.
        /// </summary>
        public FileGroupsLanguageData()
        {
        }
        #endregion

        #region Properties/Indexers/Events

        public IList<FileGroupsLanguageFileData> Files
        {
            [DebuggerStepThrough]
            get { return m_files; }
        }
        #endregion

        #region Methods

        /// <inheritdoc/>
        protected override void OnFrozen()
        {
            // Here the base is frozen first and the child files after it, the reverse of the
            // definition record.
            base.OnFrozen();
            foreach (var file in m_files)
            {
                file.Freeze();
            }

            m_files = m_files.AsReadOnly();
        }
        /// <inheritdoc/>
        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var val = obj as FileGroupsLanguageData;

            // if invalid type
            if (val.IsNull())
            {
                return false;
            }

            bool flag = true;
            // As in the definition record, files are compared only when Database is among the
            // flags; otherwise any two instances of this type are equal.
            if (recordType.HasFlag(RecordTypes.Database))
            {
                flag &= m_files.SequenceEqual2(val.m_files);
            }

            return flag;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // The hash is taken from the file sequence alone.
            return Files.GetSequenceHash();
        }

        /// <inheritdoc/>
        protected override RecordInfo CloneUnfrozenOverride()
        {
            FileGroupsLanguageData ret = new FileGroupsLanguageData();
            // Each file is cloned unfrozen, so the copy and every file and group under it stay
            // editable.
            ret.Files.AddRange(from a in Files select (FileGroupsLanguageFileData)a.CloneUnfrozen());

            return ret;
        }
        #endregion
    }

    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Many classes in one file.")]
    [DebuggerDisplay("{Name}")]
    public class FileGroupsLanguageFileData : FreezableBase
    {
        #region Fields

        /// <summary>
        /// Starts empty and can never become null, because the setter rejects null.
        /// </summary>
        private string m_name = string.Empty;

        private IList<FileGroupsLanguageGroupData> m_groups = new List<FileGroupsLanguageGroupData>();
        #endregion

        #region Constructors/Finalizers

        /// <summary>
        /// Initializes a new instance of the <see cref="FileGroupsLanguageFileData"/> class.
        /// </summary>
        public FileGroupsLanguageFileData()
        {
        }
        #endregion

        #region Properties/Indexers/Events

        public string Name
        {
            [DebuggerStepThrough]
            get { return m_name; }
            set
            {
                // The null check comes before FailIfImmutable, so a null is rejected by Guard even
                // on a frozen object.
                Guard.ArgumentNotNull(value, "value");
                FailIfImmutable();
                m_name = value;
            }
        }

        /// <summary>
        /// Read-only property: groups are added to the returned list, and after freezing it is the
        /// AsReadOnly wrapper.
        /// </summary>
        public IList<FileGroupsLanguageGroupData> Groups
        {
            [DebuggerStepThrough]
            get { return m_groups; }
        }
        #endregion

        #region Methods

        /// <inheritdoc/>
        protected override void OnFrozen()
        {
            base.OnFrozen();
            foreach (var group in m_groups)
            {
                group.Freeze();
            }

            m_groups = m_groups.AsReadOnly();
        }

        /// <inheritdoc/>
        public override IFreezable CloneUnfrozen()
        {
            // Name is set through the initializer while the copy is unfrozen, so FailIfImmutable
            // lets it through.
            FileGroupsLanguageFileData ret = new FileGroupsLanguageFileData() { Name = Name };
            ret.Groups.AddRange(from a in m_groups select (FileGroupsLanguageGroupData)a.CloneUnfrozen());

            return ret;
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            var val = obj as FileGroupsLanguageFileData;

            // if invalid type
            if (val.IsNull())
            {
                return false;
            }

            // Files match only when the names match and the groups match as sequences.
            return this.Name == val.Name && m_groups.SequenceEqual2(val.m_groups);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Combines the name with the group sequence hash, the same two parts Equals checks.
            return IntHashAlgorithm.GetHashCode(Name, m_groups.GetSequenceHash());
        }
        #endregion
    }

    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "More than one class per file ok.")]
    [DebuggerDisplay("{Name}")]
    public class FileGroupsLanguageGroupData : FreezableBase
    {
        #region Fields

        /// <summary>
        /// Starts empty; the setter keeps it non-null.
        /// </summary>
        private string m_name = string.Empty;
        #endregion

        #region Constructors/Finalizers

        /// <summary>
        /// Initializes a new instance of the <see cref="FileGroupsLanguageGroupData"/> class.
        /// </summary>
        public FileGroupsLanguageGroupData()
        {
        }
        #endregion

        #region Properties/Indexers/Events

        public string Name
        {
            [DebuggerStepThrough]
            get { return m_name; }
            set
            {
                Guard.ArgumentNotNull(value, "value");
                FailIfImmutable();
                m_name = value;
            }
        }
        #endregion

        #region Methods
        /// <inheritdoc/>
        public override IFreezable CloneUnfrozen()
        {
            return new FileGroupsLanguageGroupData() { Name = Name };
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            var val = obj as FileGroupsLanguageGroupData;

            // if invalid type
            if (val.IsNull())
            {
                return false;
            }

            // A group is identified by its name only.
            return this.Name == val.Name;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Name is never null, since the field starts empty and the setter rejects null, so
            // this call always has a string to hash.
            return Name.GetHashCode();
        }
        #endregion
    }
}
