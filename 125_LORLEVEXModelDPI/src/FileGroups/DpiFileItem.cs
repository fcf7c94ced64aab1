/*
 * A file node that takes its descriptor from the definition and numbers that file's groups from 1
 * into a sorted list. Language data later sets the node's Name and, by position, the names of its
 * groups. Parameters is reached through Owner, so groups can look up parameter items held by the
 * owning file-groups class.
 */
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using System.Diagnostics;

namespace LORLEVEX.Model.DPI.FileGroups
{
	internal class DpiFileItem : IDpiFileItem, IDpiFileGroupItem
	{
		private DpiFileGroupsClass m_owner;
		private readonly SortedList<ushort, IDpiGroupItem> m_groups;

		public DpiFileItem(DpiFileGroupsClass manager, ushort fileNumber, FileGroupsDefinitionFileData data)
		{
			Descriptor = data.Descriptor;
			Instance = fileNumber;
			m_owner = manager;
			m_groups = new SortedList<ushort, IDpiGroupItem>();
			Groups = new ReadOnlySortedList<ushort, IDpiGroupItem>(m_groups);
			// Numbering starts at 1 so that SetLanguageData can use Key - 1 as the index into the
			// language groups.
			ushort groupNumber = 1;
			foreach (FileGroupsDefinitionGroupData group in data.Groups)
			{
				m_groups.Add(groupNumber, new DpiGroupItem(this, groupNumber, group));
				groupNumber++;
			}
		}

		internal IDpiParametersClass Parameters
		{
			[DebuggerStepThrough]
			get
			{
				return Owner.Parameters;
			}
		}

		public DpiFileGroupsClass Owner
		{
			[DebuggerStepThrough]
			get
			{
				return m_owner;
			}
		}

		public ReadOnlySortedList<ushort, IDpiGroupItem> Groups
		{
			get;
			private set;
		}

		public string Name
		{
			get;
			private set;
		}

		public DpiFileGroupDescriptor Descriptor
		{
			get;
			private set;
		}

		public ushort Instance
		{
			get;
			private set;
		}

		internal void SetLanguageData(FileGroupsLanguageFileData data)
		{
			Name = data.Name;
			// The cast to DpiGroupItem holds because the constructor adds only DpiGroupItem
			// values. For example, group 2 with a single language group entry fails the count
			// check and gets empty data.
			foreach (KeyValuePair<ushort, IDpiGroupItem> group in Groups)
			{
				FileGroupsLanguageGroupData groupData;
				if (data.Groups.Count >= group.Key)
				{
					groupData = data.Groups[group.Key - 1];
				}
				else
				{
					groupData = new FileGroupsLanguageGroupData();
				}
				((DpiGroupItem)group.Value).SetLanguageData(groupData);
			}
		}
	}
}
