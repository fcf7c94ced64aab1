/*
 * A freezable record with the ordered list of file definitions. Freezing first freezes each file
 * and then replaces the list with its AsReadOnly result. Equality looks at the files only when the
 * Database flag is set. Cloning deep-copies each file unfrozen.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using System.Diagnostics;
using LORLEVEX.Model.DPI.Parameters;

namespace LORLEVEX.Model.DPI.FileGroups
{
	public class FileGroupsDefinitionData : RecordInfo
	{
		private IList<FileGroupsDefinitionFileData> m_files = new List<FileGroupsDefinitionFileData>();

		public IList<FileGroupsDefinitionFileData> Files
		{
			[DebuggerStepThrough]
			get
			{
				return m_files;
			}
			set
			{
				// Replacing the list is rejected once the record is frozen.
				FailIfImmutable();
				m_files = value;
			}
		}

		protected override void OnFrozen()
		{
			foreach (FileGroupsDefinitionFileData groupConfiguration in m_files)
			{
				groupConfiguration.Freeze();
			}
			// This runs after the children are frozen, so the wrapped list holds only frozen
			// files.
			m_files = m_files.AsReadOnly();
			base.OnFrozen();
		}

		public override bool Equals(RecordInfo obj, RecordTypes recordType)
		{
			FileGroupsDefinitionData fileGroupsDefinitionData = (obj as FileGroupsDefinitionData);
			if (fileGroupsDefinitionData.IsNull())
			{
				return false;
			}
			bool result = true;
			// Without the Database flag, result stays true, so any non-null
			// FileGroupsDefinitionData compares equal.
			if (recordType.HasFlag(RecordTypes.Database))
			{
				result &= m_files.SequenceEqual2(fileGroupsDefinitionData.m_files);
			}
			return result;
		}

		public override int GetHashCode()
		{
			return IntHashAlgorithm.GetNextSequenceHash(0, Files);
		}

		protected override RecordInfo CloneUnfrozenOverride()
		{
			FileGroupsDefinitionData fileGroupsDefinitionData = new FileGroupsDefinitionData();
			foreach (FileGroupsDefinitionFileData file in Files)
			{
				fileGroupsDefinitionData.Files.Add((FileGroupsDefinitionFileData)file.CloneUnfrozen());
			}
			return fileGroupsDefinitionData;
		}
	}
}
