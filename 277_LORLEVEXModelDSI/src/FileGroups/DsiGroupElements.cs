using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Properties = LORLEVEX.Model.DSI.Properties;

namespace LORLEVEX.Model.DSI.FileGroups
{
	internal class DsiGroupElements : BasicChangingData<ReadOnlyCollection<ushort>, IDsiFileGroupsClass>, IDsiGroupElements
	{
		#region properties
		public IDsiGroupItem Group { get; private set; }

		#endregion

		/// <summary>
		/// The path id is the group's path plus "Elements", which keeps it apart from the sibling
		/// name datum on the same group.
		/// </summary>
		public DsiGroupElements(IDsiGroupItem owner, IList<ushort> elements) : base(owner.File.Manager, DsiFileGroupsClass.GetPathIdToGroup(owner) + "Elements")
		{
			this.Group = owner;
			// The definition's list is the default and also sets the fixed element count; Validate
			// compares every written list against this count.
			m_default = new ReadOnlyCollection<ushort>(elements);
		}

		private ReadOnlyCollection<ushort> m_default;

		/// <summary>
		/// Gets a list of the parameter objects that are in this group.
		/// </summary>
		public List<IDsiParameterItem> GetGroupParameters()
		{
			// Instances missing from the manager's parameter table are skipped, so the result can
			// be shorter than the stored list, and zero entries never appear.
			List<IDsiParameterItem> parameters = new List<IDsiParameterItem>();
			IDsiParameterItem returnValue;
			foreach (ushort instance in this.Data.Value)
			{
				if (this.Manager.Parameters.Items.TryGetValue(instance, out returnValue))
				{
					parameters.Add(returnValue);
				}
			}
			return parameters;
		}
		#region overrides

		public override Datum<ReadOnlyCollection<ushort>> GetData(ReadOnlyCollection<ushort> value, DateTime utcTimeStamp)
		{
			return new Datum<ReadOnlyCollection<ushort>>(value, value.ToDecList(), utcTimeStamp);
		}

		/// <summary>
		/// The device configuration is marked changed only when the base store reports that the
		/// value was accepted.
		/// </summary>
		public override bool SetData(Datum data, UpdatedDataSet updater)
		{
			bool SetWorked = base.SetData(data, updater);

			if (SetWorked)
			{
				this.Manager.DeviceInfo.ConfigValueChanged(updater, data.UtcTimeStamp);
			}

			return SetWorked;
		}

		public override string Description { get { return string.Format(CultureInfo.CurrentCulture, Properties.Resources.GroupElements_Desc, this.Group.Instance); } }

		public override Datum<ReadOnlyCollection<ushort>> Default { get { return GetData(m_default, DateTime.MinValue); } }
		#endregion

		#region IValidateData

		/// <summary>
		/// This property gets a flag marking if it is ok to use the connected device if our module isn't connected.
		/// Typically, this is because we know the module we are looking at has the same group definition as the device connected to the drive,
		///		or because our module isn't connected.
		/// </summary>
		public bool ConnectedCommSupports
		{
			// If a module is connected, comm is allowed when it is an HS DSI device or is this
			// manager's own module; when offline, it falls back to IgnoreOfflineComm. With no
			// connected module, only an offline connection may edit.
			get
			{
				IDsiNode node = this.Group.File.Manager.Node;

				if (node.ConnectedModule.IsNotNull())
				{
					if (!node.ConnectedModule.DeviceInfo.ExtendedSupportBits.Data.Value.HasFlag(DsiExtendedSupportBits.IsHsDsiDevice) &&
						!node.ConnectedModule.RefEquals(this.Group.File.Manager.Owner))
					{
						//can't use comm on a different non-HS DSI device
						return false;
					}
					else if (node.Connection.IsOffline())
					{
						//we know this would fail the over write comm and we're offline so go local!
						return node.IgnoreOfflineComm.CanWrite.IsSuccess();
					}
					else return true;
				}
				else return node.Connection.IsOffline();
			}
		}

		public ValidateResponse<ReadOnlyCollection<ushort>> TryGetValue(string valueString)
		{
			List<ushort> value;
			if (!Math2.TryParseDecList(valueString, out value))
			{
				Result result = new Result("unable to parse as a comma separated list of numbers", Properties.Resources.UnableToParse);
				return new ValidateResponse<ReadOnlyCollection<ushort>>(null, result);
			}

			return new ValidateResponse<ReadOnlyCollection<ushort>>(new ReadOnlyCollection<ushort>(value), Result.GetSuccessResult());
		}

		public IWritable<ReadOnlyCollection<ushort>> WriteSource { get; set; }
		/// <summary>
		/// A null list is treated as empty, which then pads out to all zeros.
		/// </summary>
		public ValidateResponse<ReadOnlyCollection<ushort>> Validate(ReadOnlyCollection<ushort> value)
		{
			if (value.IsNull())
			{
				value = new ReadOnlyCollection<ushort>(new List<ushort>());
			}

			//we are ok with the list being smaller than our current size because this is ussally reading from a file, but we need it to be the expected size eventually so we'll just fill in zeros
			if (value.Count < m_default.Count)
			{
				List<ushort> list = new List<ushort>(value);
				while (list.Count < this.Data.Value.Count)
				{
					list.Add(0);
				}

				value = new ReadOnlyCollection<ushort>(list);
			}

			// After padding, any mismatch here means the list is too long or the padding target
			// differed from the default count.
			if (value.Count != m_default.Count)
			{
				//this is an invalid length
				Result result = new Result("more elements trying to be written than can exist in this group",
					Properties.Resources.GroupElementsError_Header, string.Format(CultureInfo.CurrentCulture, Properties.Resources.GroupElementsError_Message, this.Data.Value.Count));
				return new ValidateResponse<ReadOnlyCollection<ushort>>(value, result);
			}

			//make sure every one of the numbers in the list exists!
			IDictionary<ushort, IDsiParameterItem> parameters = this.Group.File.Manager.Owner.Parameters.Items;

			foreach (ushort instance in value)
			{
				// Zero marks an empty slot and is allowed; every other number must be a parameter
				// on the owning module.
				if (instance != 0 && !parameters.ContainsKey(instance))
				{
					Result result = new Result("parameter doesn't exist", Properties.Resources.InvParam,
						string.Format(CultureInfo.CurrentCulture, Properties.Resources.GroupBadParError_Message, instance));
					return new ValidateResponse<ReadOnlyCollection<ushort>>(value, result);
				}
			}
		
			//valid
			return this.Manager.Validate(this, value);
		}

		/// <summary>
		/// The manager's own write check is consulted only after the group-level checks pass.
		/// </summary>
		public Result CanWrite
		{
			get
			{
				Result result = this.SupportsWrites;

				if (!result.IsSuccess())
				{
					return result;
				}

				return this.Manager.CanWrite(this);
			}
		}
		#endregion
		#region IProductData
		public Result SupportsWrites
		{
			get
			{
				if (!this.Group.Descriptor.HasFlag(DpiFileGroupDescriptor.AccessLevelBit0))
				{
					Result result = new Result("group isn't writable", Properties.Resources.UnableToWrite, Properties.Resources.WriteROGroup);
					return result;
				}
				else if (!this.ConnectedCommSupports)
				{
					Result result = new Result("can only edit groups via connection that supports the messages");
					return result;
				}
				else return Result.GetSuccessResult();
			}
		}
		#endregion
	}
}
