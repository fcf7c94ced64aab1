/*
 * Builds a numbered tree of files and groups from frozen definition data and later puts the names
 * from language data onto it. The static constructor registers the definition and language
 * adapters once for this module's Guid and for its pairing with the DpiMessage GUID. Initialize
 * first runs the base step. It then stops with Version0 if the device does not support groups;
 * otherwise it numbers the definition files from 1 into m_files. SetLanguageData then finds each
 * file's names by that number.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace LORLEVEX.Model.DPI.FileGroups
{
	internal class DpiFileGroupsClass : DpiModuleData, IDpiFileGroupsClass
	{
		internal const string IDpiFileGroupsGuid = "71397785-A327-4E26-B900-E238DB0A9297";

		/// <summary>
		/// Keys are the 1-based file numbers handed out by Initialize; the constructor builds Files
		/// over this list.
		/// </summary>
		private SortedList<ushort, IDpiFileItem> m_files;
		private FileGroupsDefinitionData m_definitionData = new FileGroupsDefinitionData();

		/// <summary>
		/// Runs once, before the type is first used, so the adapters are registered before any
		/// instance exists.
		/// </summary>
		static DpiFileGroupsClass()
		{
			Guid moduleId = new Guid(IDpiFileGroupsGuid);
			IuxmlAdapters.IudxModuleDataDefinitionAdapters[moduleId] = new FileGroupsDefinitionIuxmlAdapter();
			StdDriveAdapters.IudxLangAdapters[moduleId] = new FileGroupsLanguageIuxmlAdapter();
			DataToConnectionId connectionId = new DataToConnectionId(moduleId, typeof(DpiMessage).GUID);
			Adapters.DefinitionConnectionAdapters[connectionId] = new FileGroupsDefinitionDpiAdapter();
			StdDriveAdapters.ConnectionLangAdapters[connectionId] = new FileGroupsLanguageDpiAdapter();
		}

		public DpiFileGroupsClass()
			: base(new Guid(IDpiFileGroupsGuid))
		{
			m_files = new SortedList<ushort, IDpiFileItem>();
			Files = new ReadOnlySortedList<ushort, IDpiFileItem>(m_files);
		}

		public FileGroupsDefinitionData DefinitionData
		{
			[DebuggerStepThrough]
			get
			{
				return m_definitionData;
			}
			[DebuggerStepThrough]
			set
			{
				Guard.ArgumentNotNull(value, "value");
				m_definitionData = value;
			}
		}

		public ReadOnlySortedList<ushort, IDpiFileItem> Files
		{
			get;
			private set;
		}

		public override bool IsSupported
		{
			get
			{
				// Boot mode is checked before the GroupObj flag; either check alone makes the
				// module unsupported.
				if (DpiInterpreter.IsInBootMode(((IChangingData<DpiProductSupportOptions>)DeviceInfo.SupportBits).Data.Value))
				{
					return false;
				}
				if (!DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.GroupObj))
				{
					return false;
				}
				return true;
			}
		}

		public void SetLanguageData(FileGroupsLanguageData data)
		{
			Guard.ArgumentNotNull(data, "data");
			foreach (DpiFileItem file in Files.Values)
			{
				FileGroupsLanguageFileData fileData;
				// Instance is 1-based, so entry Instance - 1 is used; for example, file 3 with
				// only two language entries gets empty data, and its Name becomes the empty
				// string.
				if (data.Files.Count >= file.Instance)
				{
					fileData = data.Files[file.Instance - 1];
				}
				else
				{
					fileData = new FileGroupsLanguageFileData();
				}
				file.SetLanguageData(fileData);
			}
		}

		protected override CacheableObject CloneWithoutData()
		{
			return new DpiFileGroupsClass();
		}

		protected override Version Initialize(TaskToken token)
		{
			base.Initialize(token);
			// An unsupported device returns Version0 and leaves Files empty.
			if (!IsSupported)
			{
				return Math2.Version0;
			}
			ushort fileNumber = 1;
			foreach (FileGroupsDefinitionFileData file in DefinitionData.Files)
			{
				m_files.Add(fileNumber, new DpiFileItem(this, fileNumber, file));
				fileNumber++;
			}
			return DefinitionData.Version;
		}

		/// <summary>
		/// This module exposes no changing data, so every path yields null and false.
		/// </summary>
		public override bool TryGetChangingData(string pathId, out IChangingData changingData)
		{
			changingData = null;
			return false;
		}

		public override string Description
		{
			get
			{
				return Resources.FileGroups_Description;
			}
		}
	}
}
