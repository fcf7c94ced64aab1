/*
 * Defines one file as a descriptor plus an ordered list of group definitions. Freezing cascades to
 * each group before the list is wrapped by AsReadOnly. Equality and hashing both use the
 * descriptor and the groups in order. CloneUnfrozen builds a mutable deep copy, so the copy can be
 * edited while the source stays frozen.
 */
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using LORLEVEX.Model.DPI.Parameters;
using System.Linq;

namespace LORLEVEX.Model.DPI.FileGroups
{
	public class FileGroupsDefinitionFileData : FreezableBase
	{
		private DpiFileGroupDescriptor m_descriptor;
		private IList<FileGroupsDefinitionGroupData> m_groups = new List<FileGroupsDefinitionGroupData>();

		public IList<FileGroupsDefinitionGroupData> Groups
		{
			[DebuggerStepThrough]
			get
			{
				return m_groups;
			}
			set
			{
				FailIfImmutable();
				m_groups = value;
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
		/// Each group is frozen first, so a frozen file never holds a mutable group.
		/// </summary>
		protected override void OnFrozen()
		{
			foreach (FileGroupsDefinitionGroupData group in m_groups)
			{
				group.Freeze();
			}
			m_groups = m_groups.AsReadOnly();
			base.OnFrozen();
		}

		public override bool Equals(object obj)
		{
			FileGroupsDefinitionFileData fileGroupsDefinitionFileData = (obj as FileGroupsDefinitionFileData);
			if (fileGroupsDefinitionFileData.IsNull())
			{
				return false;
			}
			// SequenceEqual compares in order, so the same groups listed in a different order are
			// not equal.
			return Descriptor == fileGroupsDefinitionFileData.Descriptor &&
				Groups.SequenceEqual(fileGroupsDefinitionFileData.Groups);
		}

		public override int GetHashCode()
		{
			// The descriptor is cast to a single byte and hashed, and that value seeds the hash of
			// the group sequence.
			int nextHashCode = IntHashAlgorithm.GetNextHashCode(0, new byte[] { (byte)Descriptor });
			return IntHashAlgorithm.GetNextSequenceHash(nextHashCode, Groups);
		}

		public override IFreezable CloneUnfrozen()
		{
			// The new object is not frozen yet, so setting Descriptor passes FailIfImmutable.
			FileGroupsDefinitionFileData fileGroupsDefinitionFileData = new FileGroupsDefinitionFileData
			{
				Descriptor = Descriptor
			};
			foreach (FileGroupsDefinitionGroupData group in Groups)
			{
				fileGroupsDefinitionFileData.Groups.Add((FileGroupsDefinitionGroupData)group.CloneUnfrozen());
			}
			return fileGroupsDefinitionFileData;
		}
	}
}
