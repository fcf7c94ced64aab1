/*
 * Holds live file group data as three nested levels. FileGroupsLiveData maps ushort keys to
 * FileGroupsLiveFileData, which maps ushort keys to FileGroupsLiveGroupData, a name with a list of
 * ushort elements. Freezing the top record freezes every file and group below it and replaces each
 * dictionary with its read-only form, so a frozen record cannot change at any level. CloneUnfrozen
 * at each level builds a new unfrozen copy of everything beneath it. Equality and hash codes are
 * built from the contents rather than from references.
 */
using System.Diagnostics;
using System.Collections.Generic;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.DPI;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DSI.Properties;
using LORLEVEX.Model.Core.UseComm;

namespace LORLEVEX.Model.DSI.FileGroups
{
    [DebuggerDisplay("{Name}, {Elements}")]
    public class FileGroupsLiveGroupData : FreezableBase
    {
        public string Name
        {
            [DebuggerStepThrough]
            get { return m_name; }
            set
            {
                FailIfImmutable();
                m_name = value;
            }
        }
        private string m_name = null;

        public IList<ushort> Elements
        {
            [DebuggerStepThrough]
            get { return m_elements; }
            set
            {
                FailIfImmutable();
                if(value.IsNull())
                {
                    m_elements = null;
                }
                else
                {
                    // The incoming list is copied and wrapped read-only, so later changes to the
                    // caller's list do not reach this object and callers cannot edit it through
                    // the getter; null stays null.
                    m_elements = new List<ushort>(value).AsReadOnly();
                }
            }
        }
        private IList<ushort> m_elements = null;


        public override IFreezable CloneUnfrozen()
        {
            var groupData = new FileGroupsLiveGroupData();
            groupData.Name = Name;
            // Passing Elements through the setter copies the list again, so the clone owns its own
            // list.
            groupData.Elements = Elements;
            return groupData;
        }

        public override bool Equals(object obj)
        {
            var groupData = obj as FileGroupsLiveGroupData;
            if(groupData.IsNull())
            {
                return false;
            }
            else
            {
                // Two groups are equal when their names match and their element lists hold the
                // same values in the same order.
                return (Name == groupData.Name) && Elements.SequenceEqual2(groupData.Elements);
            }
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(new object[]
            {
                m_name, m_elements.GetSequenceHash()
            });
        }
    }

    public class FileGroupsLiveFileData : FreezableBase
    {
        public IDictionary<ushort, FileGroupsLiveGroupData> GroupData
        {
            [DebuggerStepThrough]
            get { return m_groupData; }
        }
        private IDictionary<ushort, FileGroupsLiveGroupData> m_groupData =
            new Dictionary<ushort, FileGroupsLiveGroupData>();

        protected override void OnFrozen()
        {
            base.OnFrozen();
            // Each group is frozen before the dictionary is replaced by a read-only wrapper, so
            // neither the groups nor the set of keys can change afterwards.
            foreach(var item in m_groupData.Values)
            {
                item.Freeze();
            }
            m_groupData = m_groupData.AsReadOnly();
        }


        public override IFreezable CloneUnfrozen()
        {
            var self = new FileGroupsLiveFileData();
            foreach(var group in GroupData)
            {
                // Each group is cloned unfrozen, so the copy can be edited even when this object
                // is frozen.
                self.GroupData.Add(group.Key, (FileGroupsLiveGroupData) group.Value.CloneUnfrozen());
            }
            return self;
        }

        public override bool Equals(object obj)
        {
            var fileData = obj as FileGroupsLiveFileData;
            if(fileData.IsNull())
            {
                return false;
            }
            else
            {
                return m_groupData.DictionaryEqual(fileData.m_groupData);
            }
        }

        public override int GetHashCode()
        {
            return m_groupData.GetDictionaryHash();
        }
    }


    public class FileGroupsLiveData : RecordInfo
    {
        public IDictionary<ushort, FileGroupsLiveFileData> FileData
        {
            [DebuggerStepThrough]
            get { return m_fileData; }
        }
        private IDictionary<ushort, FileGroupsLiveFileData> m_fileData =
            new Dictionary<ushort, FileGroupsLiveFileData>();

        protected override void OnFrozen()
        {
            base.OnFrozen();
            foreach(var item in m_fileData.Values)
            {
                item.Freeze();
            }
            m_fileData = m_fileData.AsReadOnly();
        }


        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var self = obj as FileGroupsLiveData;
            if(self.IsNull())
            {
                return false;
            }

            bool areEqual = true;
            // Contents are compared only when the requested record types include all live data.
            // For a record type that lacks that flag, any two FileGroupsLiveData records count as
            // equal.
            if(recordType.HasFlag(RecordTypes.AllLiveData))
            {
                areEqual &= m_fileData.DictionaryEqual(self.m_fileData);
            }
            return areEqual;
        }

        public override int GetHashCode()
        {
            return m_fileData.GetDictionaryHash();
        }

        protected override RecordInfo CloneUnfrozenOverride()
        {
            var self = new FileGroupsLiveData();
            foreach(var item in m_fileData)
            {
                // The indexer fills the new, empty dictionary, and since source keys are unique,
                // each key is written once.
                self.m_fileData[item.Key] = (FileGroupsLiveFileData) item.Value.CloneUnfrozen();
            }
            return self;
        }
    }
}
