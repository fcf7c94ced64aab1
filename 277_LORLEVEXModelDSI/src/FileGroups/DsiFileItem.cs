/*
 * Represents one file of a file-group set and owns the groups built from its definition data. The
 * constructor creates one group per definition entry and numbers them from 1 in list order.
 * SetLanguageData then matches language entries to groups by that same position. UpdateReadSources
 * passes the read-source factory on to every group. The owning manager is kept so that the file
 * and its groups can reach shared objects such as Parameters.
 */
using System.Collections.Generic;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.FileGroups
{
    class DsiFileItem : IDsiFileItem, IDpiFileGroupItem
    {

        /// <summary>
        /// The definition data is read only once, here. The descriptor is copied and the group list
        /// is turned into numbered group items.
        /// </summary>
        public DsiFileItem(IDsiFileGroupsClass owner, ushort number, FileGroupsDefinitionFileData data)
        {
            m_groups = new SortedList<ushort, IDsiGroupItem>();
            // Groups wraps m_groups, so callers get the groups added below without being able to
            // add or remove any themselves.
            Groups = new ReadOnlySortedList<ushort, IDsiGroupItem>(m_groups);
            m_owner = owner;
            Instance = number;
            Descriptor = data.Descriptor;

            for (int i = 0; i < data.Groups.Count; i++)
            {
                // Group instances are 1-based list positions. For example, three definition
                // entries become groups 1, 2 and 3, and SetLanguageData depends on this numbering.
                ushort groupInstance = (ushort)((ushort)i + 1);
                m_groups.Add(groupInstance, new DsiGroupItem(this, groupInstance, data.Groups[i]));
            }
        }

        /// <summary>
        /// Parameters are reached through the owning manager, not stored here.
        /// </summary>
        internal IDsiParametersClass Parameters { get { return Manager.Parameters; } }

        IDsiFileGroupsClass m_owner;
        public IDsiFileGroupsClass Manager
        {
            get
            {
                return m_owner;
            }
        }

        public DpiFileGroupDescriptor Descriptor { get; private set; }

        SortedList<ushort, IDsiGroupItem> m_groups;
        public ReadOnlySortedList<ushort, IDsiGroupItem> Groups { get; private set; }

        /// <summary>
        /// Name stays unset until SetLanguageData is called.
        /// </summary>
        public string Name { get; private set; }

        public ushort Instance { get; private set; }



        /// <summary>
        /// Gives the file its name and hands each group the language entry at position Instance -
        /// 1.
        /// </summary>
        internal void SetLanguageData(FileGroupsLanguageFileData data)
        {
            Name = data.Name;
            foreach (DsiGroupItem group in Groups.Values)
            {
                FileGroupsLanguageGroupData groupData;
                // If the language data has fewer entries than there are groups, the extra groups
                // get an empty entry. For example, with 2 entries, group 3 fails 2 >= 3 and gets a
                // new FileGroupsLanguageGroupData.
                if (data.Groups.Count >= group.Instance)
                {
                    groupData = data.Groups[group.Instance - 1];
                }
                else
                {
                    groupData = new FileGroupsLanguageGroupData();
                }
                group.SetLanguageData(groupData);
            }
        }

        /// <summary>
        /// Does nothing itself; each group rebuilds its own read sources from the factory.
        /// </summary>
        internal void UpdateReadSources(IFileGroupsLiveAdapterFactory readSourceFactory)
        {
            foreach (DsiGroupItem group in Groups.Values)
            {
                group.UpdateReadSources(readSourceFactory);
            }
        }
    }
}
