/*
 * Builds one DSI file group from its definition data: the descriptor, a name object and an
 * elements object seeded with the definition's parameter instances. SetLanguageData later replaces
 * the name's default text, and UpdateReadSources attaches live reader/writer adapters from a
 * factory. The name and elements objects both reach the group manager through this item's File.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Utilities;
using System.Collections.Generic;

namespace LORLEVEX.Model.DSI.FileGroups
{
	/// <summary>
	/// DSI version of the group item.
	/// </summary>
	internal class DsiGroupItem : IDsiGroupItem
	{
		#region properties
		public IDsiFileItem File { get; private set; }
		public IDsiGroupName GroupName { get { return m_groupName; } }
		private DsiGroupName m_groupName;
		public string Name { get { return GroupName.Data.Value; } }
		public ushort Instance { get; private set; }
		public IDsiFileGroupsClass Manager { get { return File.Manager; } }
		public DpiFileGroupDescriptor Descriptor { get; private set; }
		public IDsiGroupElements CustomElements { get; private set; }
		#endregion

		public DsiGroupItem (DsiFileItem owner, ushort number, FileGroupsDefinitionGroupData definitionData)
		{
			// File must be set before the name and elements are built, because their base
			// constructors read owner.File.Manager.
			this.File = owner;
			this.Instance = number;
			this.Descriptor = definitionData.Descriptor;

			// name
			m_groupName = new DsiGroupName(this);

			// elements
			List<ushort> list = new List<ushort>();
			foreach (FileGroupsDefinitionParameterData param in definitionData.Elements)
			{
				list.Add(param.ParameterInstance);
			}
			// The instances keep definition order and become the elements' default list.
			this.CustomElements = new DsiGroupElements(this, list);
		}

		/// <summary>
		/// update this class to use the language description
		/// </summary>
		/// <param name="data"></param>
		internal void SetLanguageData(FileGroupsLanguageGroupData data)
		{
			// name
			m_groupName.UpdateLanguage(data.Name);
		}

		internal void UpdateReadSources(IFileGroupsLiveAdapterFactory readSourceFactory)
		{
			// name -- only useful if user editable
			if (!Descriptor.HasFlag(DpiFileGroupDescriptor.AccessLevelBit0))
			{
				// Groups without AccessLevelBit0 get no adapters for either name or elements.
				return;
			}

			m_groupName.WriteSource = readSourceFactory.GetNameReaderWriter(m_groupName);
			// The read source is the same adapter object as the write source, so the cast throws
			// if that adapter does not implement IReadable.
			m_groupName.ReadSource = (IReadable)m_groupName.WriteSource;

			// elements
			((DsiGroupElements)this.CustomElements).WriteSource = readSourceFactory.GetElementsReaderWriter(this.CustomElements);
			((DsiGroupElements)this.CustomElements).ReadSource = (IReadable)this.CustomElements.WriteSource;
		}
	}
}
