/*
 * Holds one file's display name and its groups' names, in group order. Name starts as the empty
 * string and rejects null, and Groups can only be changed in place. Freezing first runs the base
 * step, then freezes each group and wraps the list. Equality and hashing use Name and the ordered
 * groups.
 */
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace LORLEVEX.Model.DPI.FileGroups
{
	/// <summary>
	/// Object that represents language strings.
	/// </summary>
	[DebuggerDisplay("{Name}")]
	public class FileGroupsLanguageFileData : FreezableBase
	{
		private string m_name = String.Empty;
		private IList<FileGroupsLanguageGroupData> m_groups = new List<FileGroupsLanguageGroupData>();

		public string Name
		{
			[DebuggerStepThrough]
			get
			{
				return m_name;
			}
			set
			{
				// Null is rejected before the freeze check, so Name is never null and the hash
				// never sees a null name.
				LORLEVEX.Utilities.Guard.ArgumentNotNull(value, "value");
				FailIfImmutable();
				m_name = value;
			}
		}

		public IList<FileGroupsLanguageGroupData> Groups
		{
			[DebuggerStepThrough]
			get
			{
				return m_groups;
			}
		}

		protected override void OnFrozen()
		{
			base.OnFrozen();
			foreach (FileGroupsLanguageGroupData group in m_groups)
			{
				group.Freeze();
			}
			// The list is wrapped only after every group is frozen.
			m_groups = m_groups.AsReadOnly();
		}

		public override IFreezable CloneUnfrozen()
		{
			FileGroupsLanguageFileData fileGroupsLanguageFileData = new FileGroupsLanguageFileData
			{
				Name = Name
			};
			// Name is set while the clone is still unfrozen; each group is then deep-copied into
			// the clone's own list.
			fileGroupsLanguageFileData.Groups.AddRange(from a in Groups
													   select (FileGroupsLanguageGroupData)a.CloneUnfrozen());
			return fileGroupsLanguageFileData;
		}

		public override bool Equals(object obj)
		{
			FileGroupsLanguageFileData fileGroupsLanguageFileData = obj as FileGroupsLanguageFileData;
			if (fileGroupsLanguageFileData.IsNull())
			{
				return false;
			}
			return Name == fileGroupsLanguageFileData.Name &&
				m_groups.SequenceEqual2(fileGroupsLanguageFileData.m_groups);
		}

		public override int GetHashCode()
		{
			// The hash is built from two parts: Name and the sequence hash of the groups.
			return IntHashAlgorithm.GetHashCode(new object[] { Name, IntHashAlgorithm.GetSequenceHash<FileGroupsLanguageGroupData>(m_groups) });
		}
	}
}
