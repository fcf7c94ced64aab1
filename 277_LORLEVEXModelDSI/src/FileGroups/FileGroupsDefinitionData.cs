/*
 * Holds a device's file group definitions as a three-level tree: a record of files, each file with
 * a descriptor and a list of groups, each group with a descriptor and a list of elements
 * identified by parameter instance number. Every level is freezable: setters call FailIfImmutable,
 * and freezing the root walks down the tree, freezing each child before wrapping its list with
 * AsReadOnly. CloneUnfrozen at each level builds a fresh editable copy by cloning every child in
 * turn, so a frozen tree can still be copied and changed. Equality and hashing at each level use
 * the descriptor and the child list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.FileGroups
{
    /// <summary>
    /// represents the file group definitions of a device
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Many classes in one file.")]
    public class FileGroupsDefinitionData : RecordInfo
    {
        #region Fields

        /// <summary>
        /// Filled in place through the Files getter until the record is frozen, then replaced by
        /// the AsReadOnly wrapper in OnFrozen.
        /// </summary>
        private IList<FileGroupsDefinitionFileData> m_files = new List<FileGroupsDefinitionFileData>();
        #endregion

        #region Constructors/Finalizers

        /// <summary>
        /// Initializes a new instance of the <see cref="FileGroupsDefinitionData"/> class.
        /// </summary>
        public FileGroupsDefinitionData()
        {
        }
        #endregion

        #region Properties/Indexers/Events

        /// <summary>
        /// The getter hands out the live list, so items are added to it directly; the setter only
        /// swaps in a whole new list and is blocked by FailIfImmutable once frozen.
        /// </summary>
        public IList<FileGroupsDefinitionFileData> Files
        {
            [DebuggerStepThrough]
            get { return m_files; }
            set
            {
                FailIfImmutable();
                m_files = value;
            }
        }
        #endregion

        #region Methods

        /// <inheritdoc/>
        protected override void OnFrozen()
        {
            // Children are frozen before the list is wrapped, so once the root is frozen no file,
            // group or element below it can change either.
            foreach (var file in m_files)
            {
                file.Freeze();
            }

            m_files = m_files.AsReadOnly();

            // The base is told last, after the whole subtree and the list wrapper are in place.
            base.OnFrozen();
        }
        /// <inheritdoc/>
        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            // Any object that is not a FileGroupsDefinitionData, null included, makes the cast
            // give null and the method return false.
            var val = obj as FileGroupsDefinitionData;

            // if invalid type
            if (val.IsNull())
            {
                return false;
            }

            bool flag = true;
            // Files take part only when Database is among the flags; for any other recordType,
            // such as one without Database, flag stays true and two instances of this type compare
            // equal.
            if (recordType.HasFlag(RecordTypes.Database))
            {
                flag &= m_files.SequenceEqual2(val.m_files);
            }

            return flag;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            int hash = 0;
            // The hash is built only from Files, the same data the Database comparison looks at.
            hash = hash.GetNextSequenceHash(Files);
            return hash;
        }

        /// <inheritdoc/>
        protected override RecordInfo CloneUnfrozenOverride()
        {
            // The new record starts unfrozen, so its Files list can be filled even when this
            // record is frozen.
            var ret = new FileGroupsDefinitionData();
            foreach (var file in Files)
            {
                // Each file is cloned unfrozen, giving a copy with no frozen parts; the cast holds
                // because FileGroupsDefinitionFileData.CloneUnfrozen returns that type.
                ret.Files.Add((FileGroupsDefinitionFileData)file.CloneUnfrozen());
            }

            return ret;
        }
        #endregion
    }

    /// <summary>
    /// holds the group definitions of a single file.
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "More than one class in a file.")]
    public class FileGroupsDefinitionFileData : FreezableBase
    {
        #region Fields

        /// <summary>
        /// Wrapped with AsReadOnly in OnFrozen; before that, groups are added through the Groups
        /// getter.
        /// </summary>
        private IList<FileGroupsDefinitionGroupData> m_groups = new List<FileGroupsDefinitionGroupData>();

        /// <summary>
        /// Starts with no descriptor flags set.
        /// </summary>
        private DpiFileGroupDescriptor m_descriptor = (DpiFileGroupDescriptor)0;
        #endregion

        #region Constructors/Finalizers

        public FileGroupsDefinitionFileData()
        {
        }
        #endregion

        #region Properties/Indexers/Events

        public IList<FileGroupsDefinitionGroupData> Groups
        {
            [DebuggerStepThrough]
            get { return m_groups; }
            set
            {
                FailIfImmutable();
                m_groups = value;
            }
        }

        /// <summary>
        /// Gets or sets the Descriptor for grouping {Editable, LeftRight, etc}
        /// </summary>
        public DpiFileGroupDescriptor Descriptor
        {
            [DebuggerStepThrough]
            get { return m_descriptor; }
            set
            {
                FailIfImmutable();
                m_descriptor = value;
            }
        }
        #endregion

        #region Methods

        /// <inheritdoc/>
        protected override void OnFrozen()
        {
            // freeze all groups
            foreach (FileGroupsDefinitionGroupData group in m_groups)
            {
                group.Freeze();
            }

            // make read only
            m_groups = m_groups.AsReadOnly();

            base.OnFrozen();
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            var val = obj as FileGroupsDefinitionFileData;

            // if invalid type
            if (val.IsNull())
            {
                return false;
            }

            // Enumerable.SequenceEqual compares groups pair by pair in order using each group's
            // own Equals, so the same groups in a different order make two files unequal.
            return this.Descriptor == val.Descriptor && this.Groups.SequenceEqual(val.Groups);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            int hash = 0;
            // The descriptor is hashed as a byte and the groups are then folded into the same
            // running hash.
            hash = hash.GetNextHashCode((byte)Descriptor);
            hash = hash.GetNextSequenceHash(Groups);
            return hash;
        }

        /// <inheritdoc/>
        public override IFreezable CloneUnfrozen()
        {
            // Descriptor is set before anything else while the copy is still unfrozen, so
            // FailIfImmutable lets it through.
            var ret = new FileGroupsDefinitionFileData();
            ret.Descriptor = Descriptor;
            foreach (var group in Groups)
            {
                ret.Groups.Add((FileGroupsDefinitionGroupData)group.CloneUnfrozen());
            }

            return ret;
        }
        #endregion
    }

    /// <summary>
    /// One group inside a file: a descriptor plus the ordered parameter elements that belong to it.
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "More than one class per file ok.")]
    [DebuggerDisplay("{Descriptor}, {Elements}")]
    public class FileGroupsDefinitionGroupData : FreezableBase
    {
        #region Fields

        /// <summary>
        /// Same life cycle as the file's group list: edited in place, then wrapped in OnFrozen.
        /// </summary>
        private IList<FileGroupsDefinitionParameterData> m_elements = new List<FileGroupsDefinitionParameterData>();

        private DpiFileGroupDescriptor m_descriptor = (DpiFileGroupDescriptor)0;
        #endregion

        #region Constructors/Finalizers

        /// <summary>
        /// Initializes a new instance of the <see cref="FileGroupsDefinitionGroupData"/> class.
        /// </summary>
        public FileGroupsDefinitionGroupData()
        {
        }
        #endregion

        #region Properties/Indexers/Events

        public IList<FileGroupsDefinitionParameterData> Elements
        {
            [DebuggerStepThrough]
            get { return m_elements; }
            set
            {
                FailIfImmutable();
                m_elements = value;
            }
        }

        /// <summary>
        /// Gets or sets the values that control how the group will be displayed. {Editable, LeftRight, etc}
        /// </summary>
        public DpiFileGroupDescriptor Descriptor
        {
            [DebuggerStepThrough]
            get { return m_descriptor; }
            set
            {
                FailIfImmutable();
                m_descriptor = value;
            }
        }
        #endregion

        #region Methods

        /// <inheritdoc/>
        protected override void OnFrozen()
        {
            // freeze all elements
            foreach (FileGroupsDefinitionParameterData element in m_elements)
            {
                element.Freeze();
            }

            // make read only
            m_elements = m_elements.AsReadOnly();

            base.OnFrozen();
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            var val = obj as FileGroupsDefinitionGroupData;

            // if invalid type
            if (val.IsNull())
            {
                return false;
            }

            // Two groups are equal only with the same descriptor and the same elements in the same
            // order.
            return this.Descriptor == val.Descriptor && this.Elements.SequenceEqual(val.Elements);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            int hash = 0;
            hash = hash.GetNextHashCode((byte)Descriptor);
            hash = hash.GetNextSequenceHash(Elements);
            return hash;
        }

        /// <inheritdoc/>
        public override IFreezable CloneUnfrozen()
        {
            var ret = new FileGroupsDefinitionGroupData();
            ret.Descriptor = Descriptor;
            foreach (var element in Elements)
            {
                // Each element is copied unfrozen, so the new group's element list is fully
                // editable.
                ret.Elements.Add((FileGroupsDefinitionParameterData)element.CloneUnfrozen());
            }

            return ret;
        }
        #endregion
    }

    /// <summary>
    /// A single element of a group, identified only by its parameter instance number.
    /// </summary>
    [DebuggerDisplay("{Number}")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Multiple public class documentation ok.")]
    public class FileGroupsDefinitionParameterData : FreezableBase
    {
        #region Fields

        /// <summary>
        /// Zero until set; once frozen the setter rejects changes.
        /// </summary>
        private ushort m_parameterInstance = 0;
        #endregion

        #region Constructors/Finalizers

        public FileGroupsDefinitionParameterData()
        {
        }
        #endregion

        #region Properties/Indexers/Events

        /// <summary>
        /// Gets or sets the parameter instance for the file
        /// </summary>
        public ushort ParameterInstance
        {
            [DebuggerStepThrough]
            get { return m_parameterInstance; }
            set
            {
                FailIfImmutable();
                m_parameterInstance = value;
            }
        }
        #endregion

        #region Methods

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            var val = obj as FileGroupsDefinitionParameterData;

            // if invalid type
            if (val.IsNull())
            {
                return false;
            }

            // Only the instance number is compared, so two elements with the same number are
            // interchangeable.
            return this.ParameterInstance == val.ParameterInstance;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            int hash = 0;
            hash = hash.GetNextHashCode(ParameterInstance);
            return hash;
        }

        /// <inheritdoc/>
        public override IFreezable CloneUnfrozen()
        {
            var ret = new FileGroupsDefinitionParameterData();
            // The copy is made unfrozen, so setting ParameterInstance here passes FailIfImmutable.
            ret.ParameterInstance = ParameterInstance;
            return ret;
        }
        #endregion
    }
}
