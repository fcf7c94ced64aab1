/*
 * Defines one group as a descriptor plus an ordered list of parameter elements. The group is built
 * the same way as a file definition one level down: freezing cascades to the elements before the
 * list is wrapped by AsReadOnly. Equality needs an equal descriptor and equal elements in the same
 * order. The hash starts from the descriptor byte and chains in the element sequence.
 */
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using LORLEVEX.Model.DPI.Parameters;
using System.Linq;

namespace LORLEVEX.Model.DPI.FileGroups
{
	/// <summary>
	/// The debugger shows the group by its Descriptor value.
	/// </summary>
	[DebuggerDisplay("{Descriptor}")]
	public class FileGroupsDefinitionGroupData : FreezableBase
    {
		private DpiFileGroupDescriptor m_descriptor;
		private IList<FileGroupsDefinitionParameterData> m_elements = new List<FileGroupsDefinitionParameterData>();

		public IList<FileGroupsDefinitionParameterData> Elements
		{
			[DebuggerStepThrough]
			get
			{
				return m_elements;
			}
			set
			{
				FailIfImmutable();
				m_elements = value;
			}
		}

		public DpiFileGroupDescriptor Descriptor
		{
			[DebuggerStepThrough]
			get
			{
				return m_descriptor;
			}
			set
			{
				FailIfImmutable();
				m_descriptor = value;
			}
		}

		/// <summary>
		/// Elements are frozen before the list reference is replaced, so no element stays mutable
		/// behind the read-only list.
		/// </summary>
		protected override void OnFrozen()
		{
			foreach (FileGroupsDefinitionParameterData group in m_elements)
			{
				group.Freeze();
			}
			m_elements = m_elements.AsReadOnly();
			base.OnFrozen();
		}

		public override bool Equals(object obj)
		{
			FileGroupsDefinitionGroupData fileGroupsDefinitionFileData = (obj as FileGroupsDefinitionGroupData);
			if (fileGroupsDefinitionFileData.IsNull())
			{
				return false;
			}
			// Element order matters: [5, 9] and [9, 5] are unequal.
			return Descriptor == fileGroupsDefinitionFileData.Descriptor &&
				Elements.SequenceEqual(fileGroupsDefinitionFileData.Elements);
		}

		public override int GetHashCode()
		{
			// Matches Equals: both use the descriptor and the ordered elements, so equal groups
			// hash the same.
			int nextHashCode = IntHashAlgorithm.GetNextHashCode(0, new byte[] { (byte)Descriptor });
			return IntHashAlgorithm.GetNextSequenceHash(nextHashCode, Elements);
		}

		/// <summary>
		/// Each element is cloned unfrozen, so changes to the copy never reach the frozen source.
		/// </summary>
		public override IFreezable CloneUnfrozen()
		{
			FileGroupsDefinitionGroupData fileGroupsDefinitionFileData = new FileGroupsDefinitionGroupData
			{
				Descriptor = Descriptor
			};
			foreach (FileGroupsDefinitionParameterData group in Elements)
			{
				fileGroupsDefinitionFileData.Elements.Add((FileGroupsDefinitionParameterData)group.CloneUnfrozen());
			}
			return fileGroupsDefinitionFileData;
		}
	}
}
