/*
 * Builds the module's datalink values from the catalog's parameter numbers during Initialize and
 * resolves path ids back to them. After the owner reports that all module data is initialized, it
 * registers a compare adapter. BlockParameters hooks node events that refuse writes to datalink
 * parameters and reset datalinks pointing at parameters a newly arranged module lacks. CatalogData
 * must be filled before Initialize, because InitDatalinks reads it only once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.DSI.DpiExtensions;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.DSI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.CommIo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities.CIP;


namespace LORLEVEX.Model.DSI.CommIo
{
	internal class HsDsiHostIoClass : DsiModuleData, IHsDsiHostIoClass
	{
		#region Parameters

		/// <summary>
		/// Identifier passed to the base constructor for this module data.
		/// </summary>
		internal const string IHsDsiHostIoGuid = "CDB1E883-2415-416D-A8C2-8A0422D000D8";

		/// <summary>
		/// A datalink path is a direction prefix, then a source prefix, then a decimal index, for
		/// example "ToNetworkDatalink_Option_1"; InitDatalinks builds these paths and
		/// TryGetChangingData parses them, so both must keep the same layout.
		/// </summary>
		const string s_ToDrivePathPrefix = "ToDriveDatalink_";
		const string s_ToNetworkPathPrefix = "ToNetworkDatalink_";
		const string s_DrivePathPrefix = "Drive_";
		const string s_OptionCardPathPrefix = "Option_";

		#endregion

		/// <summary>
		/// When the device reports boot mode, Initialize returns early and the four datalink lists
		/// stay null.
		/// </summary>
		public override bool IsSupported
		{
			get
			{
				if (DeviceInfo.SupportBits.Data.Value.HasFlag(DsiSupportBits.BootMode))
					return false;
				return true;
			}
		}

		/// <summary>
		/// Registers the catalog adapter for this type once, before any instance is used.
		/// </summary>
		static HsDsiHostIoClass()
		{
			Model.Core.Adapters.CatalogAdapters[typeof(HsDsiHostIoClass)] = new HsDsiHostIoCatalogAdapter();
		}

		/// <summary>
		/// The catalog data for this module data.
		/// </summary>
		public HsDsiHostIoCatalogData CatalogData
		{
			get { return m_catalogData; }
			set
			{
				Guard.ArgumentNotNull(value, "value");
				m_catalogData = value;
			}
		}
		HsDsiHostIoCatalogData m_catalogData = new HsDsiHostIoCatalogData();

		public IoParameterSetType CompareClassNotParameters { get; set; }

		public IoParameterSetType CurrentBlockType
		{
			get { return m_blockingSet; }
		}

		/// <summary>
		/// Starts as an empty set so the write checks return false until InitDatalinks fills it.
		/// </summary>
		ISet<IStdDriveParameterItem> m_datalinkParameters = new HashSet<IStdDriveParameterItem>().AsReadOnly();
		/// <summary>
		/// Zero means no blocking set; m_blockResult stays null until BlockParameters runs.
		/// </summary>
		IoParameterSetType m_blockingSet = 0;
		Result m_blockResult;

		public HsDsiHostIoClass()
			: base(new Guid(IHsDsiHostIoGuid))
		{
		}

		protected override Version Initialize(TaskToken token)
		{
			base.Initialize(token);
			if (IsSupported == false)
			{
				return Math2.Version0;
			}

			InitDatalinks();

			// Adapter registration waits for this event, since it wraps whatever adapter is
			// already stored under the parameters class GUID.
			Owner.AllModuleDataInitialized += Owner_AllModuleDataInitialized;

			return ObjectVersion;
		}

		private void Owner_AllModuleDataInitialized(object sender, EventArgs e)
		{
			// Wraps any existing adapter, or null when none exists yet.
			Owner.CompareCacheAdapters.AddOrUpdate(typeof(IDsiParametersClass).GUID,
				new CommIoLiveParameterCompareAdapter(this, null),
				(guid, oldAdapter) => { return new CommIoLiveParameterCompareAdapter(this, oldAdapter); });
		}

		/// <summary>
		/// Walks the four catalog lists in order. The index restarts at 0 for each list, so each
		/// value's path and description number reflect its position within its own list. Each value
		/// is handed the list it joins.
		/// </summary>
		private void InitDatalinks()
		{
			var tdDrvDataLinks = new List<IStdDriveDatalinkValue>();
			var tnDrvDataLinks = new List<IStdDriveDatalinkValue>();
			var tdOptDataLinks = new List<IStdDriveDatalinkValue>();
			var tnOptDataLinks = new List<IStdDriveDatalinkValue>();

			// A set, so a parameter used by several datalinks is stored once for the write checks.
			var dataLinks = new HashSet<IStdDriveParameterItem>();

			int index = 0;
			IDsiParameterItem parameterData;
			foreach (ushort parameterNumber in CatalogData.ToDriveDrvDatalinks)
			{
				parameterData = Parameters.Items[parameterNumber];
				// The last argument is true for to-drive lists and false for to-network lists.
				var value = new HsDsiDatalinkValue(this, parameterData, tdDrvDataLinks, s_ToDrivePathPrefix + s_DrivePathPrefix + Math2.ToDecString(index),
					string.Format(CultureInfo.CurrentCulture, Resources.ToDriveDLX_Desc, index), true);
				tdDrvDataLinks.Add(value);
				value.Initialize();
				index++;
				dataLinks.Add(parameterData);
			}
			index = 0;
			foreach (ushort parameterNumber in CatalogData.ToNetworkDrvDatalinks)
			{
				parameterData = Parameters.Items[parameterNumber];
				var value = new HsDsiDatalinkValue(this, parameterData, tnDrvDataLinks, s_ToNetworkPathPrefix + s_DrivePathPrefix + Math2.ToDecString(index),
					string.Format(CultureInfo.CurrentCulture, Resources.ToNetDLX_Desc, index), false);
				tnDrvDataLinks.Add(value);
				value.Initialize();
				index++;
				dataLinks.Add(parameterData);
			}
			index = 0;
			foreach (ushort parameterNumber in CatalogData.ToDriveOptDatalinks)
			{
				parameterData = Parameters.Items[parameterNumber];
				var value = new HsDsiDatalinkValue(this, parameterData, tdOptDataLinks, s_ToDrivePathPrefix + s_OptionCardPathPrefix + Math2.ToDecString(index),
					string.Format(CultureInfo.CurrentCulture, Resources.ToDriveDLX_Desc, index), true);
				tdOptDataLinks.Add(value);
				value.Initialize();
				index++;
				dataLinks.Add(parameterData);
			}
			index = 0;
			foreach (ushort parameterNumber in CatalogData.ToNetworkOptDatalinks)
			{
				parameterData = Parameters.Items[parameterNumber];
				var value = new HsDsiDatalinkValue(this, parameterData, tnOptDataLinks, s_ToNetworkPathPrefix + s_OptionCardPathPrefix + Math2.ToDecString(index),
					string.Format(CultureInfo.CurrentCulture, Resources.ToNetDLX_Desc, index), false);
				tnOptDataLinks.Add(value);
				value.Initialize();
				index++;
				dataLinks.Add(parameterData);
			}

			// The lists are published only after all four are built.
			ToDriveDrvDatalinks = tdDrvDataLinks.AsReadOnly();
			ToNetworkDrvDatalinks = tnDrvDataLinks.AsReadOnly();
			ToDriveOptDatalinks = tdOptDataLinks.AsReadOnly();
			ToNetworkOptDatalinks = tnOptDataLinks.AsReadOnly();

			m_datalinkParameters = dataLinks.AsReadOnly();
		}

		protected override CacheableObject CloneWithoutData()
		{
			return new HsDsiHostIoClass();
		}

		public IReadOnlyList<IStdDriveDatalinkValue> ToDriveDrvDatalinks { get; private set; }

		public IReadOnlyList<IStdDriveDatalinkValue> ToNetworkDrvDatalinks { get; private set; }

		public IReadOnlyList<IStdDriveDatalinkValue> ToDriveOptDatalinks { get; private set; }

		public IReadOnlyList<IStdDriveDatalinkValue> ToNetworkOptDatalinks { get; private set; }

		/// <summary>
		/// Trace: "ToDriveDatalink_Option_2" gives to-drive and option, so the result is
		/// ToDriveOptDatalinks[2] when that list has at least three entries. Any unknown prefix or
		/// a non-numeric tail returns false with null.
		/// </summary>
		public override bool TryGetChangingData(string pathId, out IChangingData changingData)
		{
			bool isToDrive = false;
			bool isOption = false;
			if (pathId.StartsWith(s_ToDrivePathPrefix, StringComparison.Ordinal))
			{
				isToDrive = true;
				pathId = pathId.Substring(s_ToDrivePathPrefix.Length);
			}
			else if (pathId.StartsWith(s_ToNetworkPathPrefix, StringComparison.Ordinal))
			{
				isToDrive = false;
				pathId = pathId.Substring(s_ToNetworkPathPrefix.Length);
			}
			else
			{
				changingData = null;
				return false;
			}

			if (pathId.StartsWith(s_DrivePathPrefix, StringComparison.Ordinal))
			{
				isOption = false;
				pathId = pathId.Substring(s_DrivePathPrefix.Length);
			}
			else if (pathId.StartsWith(s_OptionCardPathPrefix, StringComparison.Ordinal))
			{
				isOption = true;
				pathId = pathId.Substring(s_OptionCardPathPrefix.Length);
			}
			else
			{
				changingData = null;
				return false;
			}

			int index;
			if (!Math2.TryParseInteger(pathId, out index))
			{
				changingData = null;
				return false;
			}

			IReadOnlyList<IStdDriveDatalinkValue> collection;
			if (isToDrive)
			{
				if (isOption)
				{
					collection = ToDriveOptDatalinks;
				}
				else
				{
					collection = ToDriveDrvDatalinks;
				}
			}
			else
			{
				if (isOption)
				{
					collection = ToNetworkOptDatalinks;
				}
				else
				{
					collection = ToNetworkDrvDatalinks;
				}
			}
			// Indexes past the end return false rather than throwing.
			if (index >= collection.Count)
			{
				changingData = null;
				return false;
			}
			changingData = collection[index];
			return true;
		}

		public override string Description
		{
			get { return Resources.Datalinks_Description; }
		}

		/// <summary>
		/// Both handlers are removed before being re-added, so repeated calls never subscribe
		/// twice. ValidateValue is hooked only for a nonzero blocking set, and TestCanWrite only
		/// when blockResult is not a success.
		/// </summary>
		public void BlockParameters(IoParameterSetType blockingSet, Result blockResult, byte connectedCommPortNumber)
		{
			m_blockingSet = blockingSet;
			m_blockResult = blockResult;

			Node.ValidateValue -= Node_ValidateValue;
			Node.TestCanWrite -= Node_TestCanWrite;

			if (m_blockingSet != 0)
			{
				Node.ValidateValue += Node_ValidateValue;
			}
			if (m_blockResult.IsSuccess() == false)
			{
				Node.TestCanWrite += Node_TestCanWrite;
			}
		}
		/// <summary>
		/// Only the Controller flag contributes. On a single-drive node, port 0 selects the drive
		/// lists and any other port selects the option lists; multi-drive nodes add no datalinks.
		/// The command/status select parameter is added whenever it exists. The HashSet removes
		/// duplicates, so the order of the returned list is not tied to the catalog order.
		/// </summary>
		public List<IDsiParameterItem> GetCommIoParameters(IoParameterSetType type, byte portNumber)
		{
			HashSet<IDsiParameterItem> ret = new HashSet<IDsiParameterItem>();
			IDsiDpiExtensionsClass extensions = Owner.DpiExtensions;
			IDsiParametersClass parameters = Owner.Parameters;

			if (type.HasAnyFlag(IoParameterSetType.Controller))
			{
				if (!Owner.Node.IsMultiDrive)
				{
					if (portNumber == 0)
					{
						CatalogData.ToDriveDrvDatalinks.ForEach(number => ret.Add(parameters.Items[number]));
						CatalogData.ToNetworkDrvDatalinks.ForEach(number => ret.Add(parameters.Items[number]));
					}
					else
					{
						CatalogData.ToDriveOptDatalinks.ForEach(number => ret.Add(parameters.Items[number]));
						CatalogData.ToNetworkOptDatalinks.ForEach(number => ret.Add(parameters.Items[number]));
					}
				}
				if (extensions.CmdStatSelectParameter.IsNotNull())
				{
					ret.Add(parameters.Items[extensions.CmdStatSelectParameter.Instance]);
				}
			}

			return ret.ToList();
		}

		/// <summary>
		/// For each proposed arrangement that puts a different module on this port, every datalink
		/// whose nonzero value is missing from that module's parameter definitions gets a side
		/// effect that writes its default. Example: a datalink holding 15, when the new module has
		/// no parameter 15, is reset.
		/// </summary>
		void Node_ValidateValue(object sender, ValidateValueEventArgs e)
		{
			// The event is general for the module, so the port is checked to make sure it's the base port right away.
			if (e.Element != Node.PortManagement)
			{ return; }

			// This is an hs specific check for only one resp.
			if (e.ToValidate.AtMostXElements(1) == false)
			{ return; }

			// There may be a new resp here that needs the DLX or param number changed back.
			foreach (ValidateResponse<FullPortArrangement> validateResponse in e.ToValidate)
			{
				DraroVioId moduleId;
				// If the port is no longer in the arrangement, no need to change anything.
				if (!validateResponse.Data.Ports.TryGetValue(Port, out moduleId))
				{ continue; }

				// If it's this module then its okay.
				if (moduleId == Owner.ModuleId)
				{ continue; }

				// We need the resp module to see if it's HSIO that cares about the value here.
				RecordInfo recordInfo;
				if (ModuleData.TryGetDatabaseInfo(moduleId, typeof(IDsiParametersClass).GUID, out recordInfo) == false)
				{ continue; }
				// The record found under the parameters class GUID is cast directly to
				// ParametersDefinitionData.
				ParametersDefinitionData parameterDefData = (ParametersDefinitionData)recordInfo;

				// All four directions and sources are checked together, and the list is rebuilt
				// for each response.
				IList<IStdDriveDatalinkValue> dataLinks = new List<IStdDriveDatalinkValue>();
				dataLinks.AddRange(ToDriveDrvDatalinks);
				dataLinks.AddRange(ToDriveOptDatalinks);
				dataLinks.AddRange(ToNetworkDrvDatalinks);
				dataLinks.AddRange(ToNetworkOptDatalinks);

				foreach (IStdDriveDatalinkValue dataLink in dataLinks)
				{
					ushort value = (ushort)dataLink.Data.Value;
					if (value == 0) // If the data link is default, then it doesn't matter if its valid or not
					{ continue; }
					else if (parameterDefData.Parameters.ContainsKey(value)) // If the param exists in the resp HSIO, no need to adjust
					{ continue; }
					validateResponse.SideEffects.Add(dataLink.WriteValueLine(dataLink.Default));
				}
			}
		}

		/// <summary>
		/// Removing a handler that was never added does nothing, so both are removed whatever
		/// BlockParameters last did.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (Node.IsNotNull())
			{
				Node.TestCanWrite -= Node_TestCanWrite;
				Node.ValidateValue -= Node_ValidateValue;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Refuses any write whose target is the internal or scaled value of a parameter used by a
		/// datalink. Other writes leave e.CanWrite untouched.
		/// </summary>
		private void Node_TestCanWrite(object sender, TestCanWriteEventArgs e)
		{
			if (CannotWriteInternalValue(e.Writable) || CannotWriteScaledValue(e.Writable))
			{
				e.CanWrite = new Result("Unable to write to Internal and Scaled Value for Data Link Parameters");
			}
		}

		/// <summary>
		/// Only scaled-value objects are checked; any other changing data is not blocked here.
		/// </summary>
		private bool CannotWriteScaledValue(IChangingData changingData)
		{
			var scaledValue = changingData as IDsiParameterScaledValue;
			if (scaledValue.IsNull())
			{ return false; }

			return DataLinksContainParameterNumber(scaledValue.ParameterItem);
		}

		/// <summary>
		/// Membership is tested against the parameter items gathered in InitDatalinks.
		/// </summary>
		private bool DataLinksContainParameterNumber(IDsiParameterItem parameter)
		{
			return m_datalinkParameters.Contains(parameter);
		}

		/// <summary>
		/// Mirrors CannotWriteScaledValue for internal-value objects.
		/// </summary>
		private bool CannotWriteInternalValue(IChangingData changingData)
		{
			var internalValue = changingData as IDsiParameterInternalValue;
			if (internalValue.IsNull())
			{ return false; }

			return DataLinksContainParameterNumber(internalValue.ParameterItem);
		}
	}
}
