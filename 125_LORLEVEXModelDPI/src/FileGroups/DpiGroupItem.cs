/*
 * A group node maps 1-based element positions to parameter instance numbers from the definition.
 * It resolves those numbers to parameter items through its owning file, which reaches the
 * file-groups class's Parameters. Only Name comes from language data.
 */
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using System.Diagnostics;

namespace LORLEVEX.Model.DPI.FileGroups
{
	internal class DpiGroupItem : IDpiGroupItem, IDpiFileGroupItem
	{
		private DpiFileItem m_owner;
		private SortedList<ushort, ushort> m_elements;

		public DpiGroupItem(DpiFileItem owner, ushort groupNumber, FileGroupsDefinitionGroupData data)
		{
			m_owner = owner;
			Instance = groupNumber;
			Descriptor = data.Descriptor;
			m_elements = new SortedList<ushort, ushort>();
			Elements = new ReadOnlySortedList<ushort, ushort>(m_elements);
			for (int i = 0; i < data.Elements.Count; i++)
			{
				// Element i is stored under key i + 1, so the first definition element becomes
				// position 1.
				m_elements[(ushort)(i + 1)] = data.Elements[i].ParameterInstance;
			}
		}

		private IDpiParametersClass Parameters
		{
			[DebuggerStepThrough]
			get
			{
				return Owner.Parameters;
			}
		}

		/// <summary>
		/// Builds a new list on each call, in element order, and skips any instance number missing
		/// from Parameters.Items. For example, elements {1:5, 2:9} with only parameter 5 present
		/// give a one-item list.
		/// </summary>
		public List<IDpiParameterItem> GroupParamters
		{
			get
			{
				List<IDpiParameterItem> parameters = new List<IDpiParameterItem>();
				IDpiParameterItem parameter;
				foreach (ushort parameterInstance in m_elements.Values)
				{
					if (Parameters.Items.TryGetValue(parameterInstance, out parameter))
					{
						parameters.Add(parameter);
					}
				}
				return parameters;
			}
		}

		public DpiFileItem Owner
		{
			[DebuggerStepThrough]
			get
			{
				return m_owner;
			}
		}

		public ReadOnlySortedList<ushort, ushort> Elements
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

		internal void SetLanguageData(FileGroupsLanguageGroupData data)
		{
			Name = data.Name;
		}
	}
}
