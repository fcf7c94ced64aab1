/*
 * Holds one group's display name. The name starts empty, rejects null and cannot be set once
 * frozen. Equality and hashing use only that name.
 */
using LORLEVEX.Utilities;
using System;
using System.Diagnostics;

namespace LORLEVEX.Model.DPI.FileGroups
{
	/// <summary>
	/// Object that represents language strings.
	/// </summary>
	[DebuggerDisplay("{Name}")]
	public class FileGroupsLanguageGroupData : FreezableBase
	{
		private string m_name = String.Empty;

		public string Name
		{
			[DebuggerStepThrough]
			get
			{
				return m_name;
			}
			set
			{
				LORLEVEX.Utilities.Guard.ArgumentNotNull(value, "value");
				FailIfImmutable();
				m_name = value;
			}
		}

		public override IFreezable CloneUnfrozen()
		{
			return new FileGroupsLanguageGroupData
			{
				Name = Name
			};
		}

		public override bool Equals(object obj)
		{
			FileGroupsLanguageGroupData fileGroupsDefinitionFileData = obj as FileGroupsLanguageGroupData;
			if (fileGroupsDefinitionFileData.IsNull())
			{
				return false;
			}
			return Name == fileGroupsDefinitionFileData.Name;
		}

		public override int GetHashCode()
		{
			// Name is never null because of the default and the null guard, so this call cannot
			// fail on null.
			return Name.GetHashCode();
		}
	}
}
