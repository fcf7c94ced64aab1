/*
 * A freezable record with the per-file language names, in file order; SetLanguageData reads it by
 * position. Files has no setter, so callers fill the list in place before freezing. Here
 * base.OnFrozen runs before the files are frozen. Equality compares files only under the Database
 * flag.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace LORLEVEX.Model.DPI.FileGroups
{
	public class FileGroupsLanguageData : RecordInfo
	{
		private IList<FileGroupsLanguageFileData> m_files = new List<FileGroupsLanguageFileData>();

		public IList<FileGroupsLanguageFileData> Files
		{
			[DebuggerStepThrough]
			get
			{
				return m_files;
			}
		}

		protected override void OnFrozen()
		{
			base.OnFrozen();
			foreach (FileGroupsLanguageFileData file in m_files)
			{
				file.Freeze();
			}
			m_files = m_files.AsReadOnly();
		}

		public override bool Equals(RecordInfo obj, RecordTypes recordType)
		{
			FileGroupsLanguageData fileGroupsLanguageData = (obj as FileGroupsLanguageData);
			if (fileGroupsLanguageData.IsNull())
			{
				return false;
			}
			bool flag = true;
			if (recordType.HasFlag(RecordTypes.Database))
			{
				// Without the Database flag, flag stays true for any non-null
				// FileGroupsLanguageData.
				flag &= m_files.SequenceEqual2(fileGroupsLanguageData.m_files);
			}
			return flag;
		}

		public override int GetHashCode()
		{
			return IntHashAlgorithm.GetSequenceHash(m_files);
		}

		protected override RecordInfo CloneUnfrozenOverride()
		{
			FileGroupsLanguageData fileGroupsLanguageData = new FileGroupsLanguageData();
			// Each file is cloned unfrozen into the new record's own list.
			fileGroupsLanguageData.Files.AddRange(from a in Files
												  select (FileGroupsLanguageFileData)a.CloneUnfrozen());
			return fileGroupsLanguageData;
		}
	}
}
