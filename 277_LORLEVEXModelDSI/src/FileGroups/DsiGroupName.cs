using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Globalization;
using Properties = LORLEVEX.Model.DSI.Properties;

namespace LORLEVEX.Model.DSI.FileGroups
{
	internal class DsiGroupName : BasicChangingData<string, IDsiFileGroupsClass>, IDsiGroupName
	{
		/// <summary>
		/// The path id is the group's path plus "Name".
		/// </summary>
		public DsiGroupName(IDsiGroupItem owner)
			: base(owner.File.Manager, DsiFileGroupsClass.GetPathIdToGroup(owner) + "Name")
		{
			this.Group = owner;
		}

		#region properties
		private string m_defaultName = string.Empty;
		public IDsiGroupItem Group { get; private set; }

		#endregion

		/// <summary>
		/// Nulls and surrounding whitespace in the language text are trimmed before it becomes the
		/// default name.
		/// </summary>
		internal void UpdateLanguage(string defaultName)
		{
			lock (this.SyncRoot)
			{
				// The lock keeps Default from reading the language name partway through an update.
				m_defaultName = defaultName.TrimNullWhite();
			}
		}

		#region overrides

		public override Datum<string> GetData(string value, DateTime utcTimeStamp)
		{
			//sad there is no trim but i won't allow writing spaces anyway
			return new Datum<string>(value, value, utcTimeStamp);
		}

		public override bool SetData(Datum data, UpdatedDataSet updater)
		{
			bool SetWorked = base.SetData(data, updater);
			if (SetWorked)
			{
				this.Manager.DeviceInfo.ConfigValueChanged(updater, data.UtcTimeStamp);
			}

			return SetWorked;
		}

		public override string Description { get { return string.Format(CultureInfo.CurrentCulture, Properties.Resources.GroupName_Desc, this.Group.Instance); } }

		public override Datum<string> Default { get { return GetData(m_defaultName, DateTime.MinValue); } }
		#endregion

		#region IProductData
		/// <summary>
		/// This property gets a flag marking if it is ok to use the connected device if our module isn't connected.
		/// Typically, this is because we know the module we are looking at has the same group definition as the device connected to the drive,
		///		or because our module isn't connected.
		/// </summary>
		public bool ConnectedCommSupports
		{
			get
			{
				//check the connection to the module
				IDsiNode node = this.Group.File.Manager.Node;

				if (node.ConnectedModule.IsNotNull())
				{
					// This reads ConstantOptions for the support bits, whereas the elements class
					// reads Data.Value; the decision rules are otherwise the same.
					if (!node.ConnectedModule.DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(DsiExtendedSupportBits.IsHsDsiDevice)
						&& !node.ConnectedModule.RefEquals(this.Group.File.Manager.Owner))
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

		/// <summary>
		/// Any string is accepted here, and null becomes empty; the real checks happen in Validate.
		/// </summary>
		public ValidateResponse<string> TryGetValue(string valueString)
		{
			if (valueString.IsNull())
			{
				valueString = string.Empty;
			}

			//this should never fail
			return new ValidateResponse<string>(valueString, Result.GetSuccessResult());
		}

		public IWritable<string> WriteSource { get; set; }

		/// <summary>
		/// The checks run in order: not blank, at most 16 characters, then West European encodable
		/// when the device is not Unicode, and finally the manager's own validation.
		/// </summary>
		public ValidateResponse<string> Validate(string value)
		{
			//make sure the string isn't blank
			if (value.IsNullOrWhiteSpace())
			{
				Result result = new Result("name needs non-whitespace character", Properties.Resources.CustomGroupNotEmptyHeader, Properties.Resources.CustomGroupNotEmptyMessage);
				return new ValidateResponse<string>(value, result);
			}

			//we only have 16 chars, so enforce that!
			if (value.Length > 16)
			{
				Result result = new Result("name has more than 16 characters", Properties.Resources.StringTooLong_Header, string.Format(CultureInfo.CurrentCulture, Properties.Resources.StringTooLong_Message, 16));
				return new ValidateResponse<string>(value, result);
			}

			//make sure we aren't using crazy characters
			if (!this.Manager.DeviceInfo.IsUnicode && !OtherEncoding.WestEurope.MeetsEncoding(value))
			{
				Result result = new Result("name cannot be encoded as West European: " + value,
					this.InvalidValueHeader(), Properties.Resources.BadCharacter_Message);
				return new ValidateResponse<string>(value, result);
			}


			return this.Manager.Validate(this, value);
		}

		/// <summary>
		/// Unlike the elements class, this does not go through SupportsWrites but repeats the same
		/// two checks inline before asking the manager.
		/// </summary>
		public Result CanWrite
		{
			get
			{
				if (!this.Group.Descriptor.HasFlag(DpiFileGroupDescriptor.AccessLevelBit0))
				{
					return new Result("group is not editable", Properties.Resources.UnableToWrite, Properties.Resources.WriteROGroup);
				}
				else if (!this.ConnectedCommSupports)
				{
					return new Result("can only edit groups via connection that supports the messages");
				}
				else return this.Manager.CanWrite(this);
			}
		}
		#endregion
		#region ITrendData
		public DatumVariantType DataUsage { get { return DatumVariantType.StringOnly; } }

		/// <summary>
		/// Both bounds are empty strings because strings have no numeric range for trending.
		/// </summary>
		public Datum Minimum { get { return new Datum<string>(string.Empty, string.Empty, DateTime.MinValue); } }

		public Datum Maximum { get { return new Datum<string>(string.Empty, string.Empty, DateTime.MinValue); } }

		/// <summary>
		/// Trend conversion always fails for this type, and data is always null.
		/// </summary>
		public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
		{
			//Not support for string data types.
			data = null;
			string message = string.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToGetData_Message, this.Description);
			return new Result("try get data doesn't work for string data types.", Properties.Resources.UnableToGetData_Header, message);
		}
		#endregion
	}
}
