/*
 * Exposes the host Modbus module's drive-count setting as a DriveCount enum kept in step with an
 * underlying DSI parameter. Enum and raw parameter values differ by a fixed offset set in the
 * constructor from drive0EnumValue, and GetEnumValue and GetCountValue convert between them.
 * Changes flow both ways: the SingleSync callback copies parameter updates into this item, and
 * SetData copies changes of this item back into the parameter. The UpdatedDataSet checks on each
 * side govern whether a copy is made. Device reads and writes go through a proxy that forwards to
 * the parameter's own sources, converting the value on write.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
	internal class DsiCommDriveCount : BasicChangingData<DriveCount, IDsiHostModbusClass>, IDsiCommDriveCount
	{
		#region Private class
		/// <summary>
		/// Writes convert the enum to the raw parameter value before forwarding; reads pass
		/// straight through, and the resulting update reaches this item via Sync_Update.
		/// </summary>
		private class DriveCountProxyReaderWriter : IWritable<DriveCount>, IReadable
		{
			private DsiCommDriveCount m_owner;

			public DriveCountProxyReaderWriter(DsiCommDriveCount owner)
			{
				m_owner = owner;
			}
			public void BeginWrite(DriveCount value, object userToken, Action<Response> callback)
			{
				m_owner.Parameter.InternalValue.WriteSource.BeginWrite(new DsiInternalValue(m_owner.GetEnumValue(value), m_owner.Parameter.Descriptor.Data.Value.ParameterType), userToken, callback);
			}

			public void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
			{
				m_owner.Parameter.InternalValue.ReadSource.BeginRead(updater, userToken, callback);
			}
		} 
		#endregion

		#region public properties
        public IDsiParameterItem Parameter { get; private set; }
        public IWritable<DriveCount> WriteSource { get; private set; }

		#endregion

		/// <summary>
		/// With drive0EnumValue 3, m_rateToEnumOffset is 2 and m_enumToRateOffset is -2, so raw 3
		/// maps to the DriveCount member with numeric value 1, and back.
		/// </summary>
		int m_rateToEnumOffset;
		int m_enumToRateOffset;

		#region ctor & dtor
        public DsiCommDriveCount(IDsiHostModbusClass owner, IDsiParameterItem parameter, UInt16 drive0EnumValue)
            : base(owner, "CommDriveCount")
        {
            Parameter = parameter;

            m_rateToEnumOffset = drive0EnumValue - 1; //1 is default value
            m_enumToRateOffset = -m_rateToEnumOffset;

            // Subscribes Sync_Update to changes of the parameter's internal value.
            m_sync = SingleSync.Create(Parameter.InternalValue, Sync_Update);

            //set up read source
            if (Parameter.InternalValue.ReadSource.IsNotNull())
            {
                // One proxy serves as both sources; WriteSource is set only when the parameter has
                // both a read and a write source, otherwise it stays null.
                var pass_thru_class = new DriveCountProxyReaderWriter(this);
                ReadSource = pass_thru_class;

                //set up write source
                if (Parameter.InternalValue.WriteSource.IsNotNull())
                {
                    WriteSource = pass_thru_class;
                }
            }

            // Starts at the default value stamped DateTime.MinValue, so any real update carries a
            // later timestamp.
            Data = Default.ChangeTime(DateTime.MinValue);
		}
		#endregion

		#region Sync
		SingleSync m_sync;

		void Sync_Update(Datum<DsiInternalValue> data, UpdatedDataSet updater)
		{
			lock (SyncRoot)
			{
				// The copy runs only when HasBeenUpdatedLess(this, parameter) holds; SetData makes
				// the same check with the roles swapped, which governs whether a change is copied
				// back to its source.
				if (updater.HasBeenUpdatedLess(this, Parameter.InternalValue))
				{
					base.SetData(GetData(GetCountValue(data.Value.Value), data.UtcTimeStamp), updater);
				}
			}
		}
		#endregion


		public override bool SetData(Datum data, UpdatedDataSet updater)
		{

			// Stores the value locally first, then pushes the converted raw value into the
			// parameter under the parameter's lock; the return value reflects only the local
			// store.
			bool retVal = base.SetData(data, updater);

			DriveCount driveCount = ((Datum<DriveCount>)data).Value;

			lock (Parameter.InternalValue.SyncRoot)
			{
				if (updater.HasBeenUpdatedLess(Parameter.InternalValue, this))
				{
					Parameter.InternalValue.SetData(Parameter.InternalValue.GetData(GetEnumValue(driveCount), data.UtcTimeStamp), updater);
				}
			}

			return retVal;
		}

		public override Datum<DriveCount> GetData(DriveCount value, DateTime utcTimeStamp)
		{
			// Text and number both come from GetCountAsInt, e.g. Drive_0_2 gives "3" and 3;
			// unmapped members give 0.
			return new Datum<DriveCount>(value, GetCountAsInt(value).ToString(CultureInfo.CurrentCulture), GetCountAsInt(value), utcTimeStamp);
		}

		public override string Description
		{
			get
			{
				return Properties.Resources.DriveCount_Desc;
			}
		}

		public override Datum<DriveCount> Default
		{
			get
			{
				// Taken from the parameter's raw default through the offset; a raw default equal
				// to drive0EnumValue maps to enum value 1.
				return GetData(GetCountValue(Parameter.DefaultInternalData.Data.Value.Value), DateTime.UtcNow);
			}
		}

		#region IDataConverter Members
		/// <summary>
		/// Enum.TryParse is tried first; only strings it rejects reach the integer branch, where 1
		/// through 5 map to Drive_0 through Drive_0_4 and other numbers fail.
		/// </summary>
		public ValidateResponse<DriveCount> TryGetValue(string valueString)
		{
			DriveCount retVal;

			//can be an enum or a number
			if (Enum.TryParse(valueString, out retVal))
			{
				return new ValidateResponse<DriveCount>(retVal, Result.GetSuccessResult());
			}
			else
			{
				int intVal;
				if (int.TryParse(valueString, out intVal))
				{
					retVal = GetCountFromValueInt(intVal);
					if (retVal != DriveCount.Unknown)
					{
						return new ValidateResponse<DriveCount>(retVal, Result.GetSuccessResult());
					}
				}
			}

			Result unknown = new Result("unable to parse as enum or known int value", this.InvalidValueHeader(), Properties.Resources.UnableToParse);
			return new ValidateResponse<DriveCount>(DriveCount.Unknown, unknown);
		}

		#endregion



		#region IWritableDataConverter Members

		public ValidateResponse<DriveCount> Validate(DriveCount value)
		{
			// Undefined members and Unknown are rejected here before the manager's own validation
			// runs.
			if (!Enum.IsDefined(typeof(DriveCount), value) || value == DriveCount.Unknown)
			{
				return new ValidateResponse<DriveCount>(
					value,
					new Result("data is not a defined enumeration (or is 'unknown')", this.InvalidValueHeader()));
			}

			return Manager.Validate(this, value);
		}

		public Result CanWrite
		{
			get
			{
				// Parameter-level write permission is checked first and a failure is returned as
				// is; only then is the manager asked.
				Result retVal = Parameter.InstanceCanWrite;
				if (!retVal.IsSuccess())
				{
					return retVal;
				}
				return Manager.CanWrite(this);
			}
		}
		#endregion

		#region ITrendData Members

		public DatumVariantType DataUsage
		{
			get { return DatumVariantType.UInt_64; }
		}

		public Datum Minimum
		{
			get
			{
				return GetData(DriveCount.Drive_0, DateTime.MinValue);
			}
		}

		public Datum Maximum
		{
			get
			{
				return GetData(DriveCount.Drive_0_4, DateTime.MinValue);
			}
		}

		public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
		{
			// The trend value is narrowed to Int32 and mapped as a count, so only 1 through 5 give
			// a defined member; other values yield Unknown while the result still reports success.
			data = GetData(GetCountFromValueInt((Int32)trendValue.Int_64), utcTimeStamp);
			return Result.GetSuccessResult();
		}

		#endregion

		#region helper
		/// <summary>
		/// Removes the offset with no range check, so a raw value outside the enum's range casts to
		/// an undefined member.
		/// </summary>
		public DriveCount GetCountValue(int value)
		{
			return (DriveCount)(value + m_enumToRateOffset);
		}

		public int GetEnumValue(DriveCount value)
		{
			return (int)value + m_rateToEnumOffset;
		}

		/// <summary>
		/// Number of drives a member covers, ports 0 through n inclusive, e.g. Drive_0_3 gives 4;
		/// any other value gives 0. GetCountFromValueInt is its inverse.
		/// </summary>
		public static int GetCountAsInt(DriveCount count)
		{
			switch (count)
			{
				case DriveCount.Drive_0:
					return 1;
				case DriveCount.Drive_0_1:
					return 2;
				case DriveCount.Drive_0_2:
					return 3;
				case DriveCount.Drive_0_3:
					return 4;
				case DriveCount.Drive_0_4:
					return 5;
			}

			return 0;
		}

		public static DriveCount GetCountFromValueInt(int count)
		{
			switch (count)
			{
				case 1:
					return DriveCount.Drive_0;
				case 2:
					return DriveCount.Drive_0_1;
				case 3:
					return DriveCount.Drive_0_2;
				case 4:
					return DriveCount.Drive_0_3;
				case 5:
					return DriveCount.Drive_0_4;
			}

			return DriveCount.Unknown;
		}

		/// <summary>
		/// Scans ports 4 down to 1 and stops at the highest port holding a drive module, passing
		/// over empty ports and non-drive modules. If none qualifies the loop ends at port 0 and
		/// the result is Drive_0; a drive only on port 2 gives Drive_0_2.
		/// </summary>
		public DriveCount GetDriveCountForCurrentPorts()
		{
			//find the max port that is a drive
			byte port = 4;
			while (port > 0)
			{
				var mod = Manager.Node.GetPort(port);
				if (mod.IsNull())
				{
					port--;
					continue;
				}
				if (Manager.Node.IsDrive(mod.ModuleId))
				{
					break;
				}
				port--;
			}
			switch (port)
			{
				case 4:
					return DriveCount.Drive_0_4;
				case 3:
					return DriveCount.Drive_0_3;
				case 2:
					return DriveCount.Drive_0_2;
				case 1:
					return DriveCount.Drive_0_1;
				default:
					return DriveCount.Drive_0;

			}
		}

		#endregion

		public void LoadConfigData(DriveCount data, DateTime utcTimeStamp, LoadConfigOptions options, UpdatedDataSet updater)
		{
			if (data == 0 && !options.HasFlag(LoadConfigOptions.None))
			{
				Parameter.InternalValue.ResetToDefault(utcTimeStamp, updater);
				return;
			}
			// Writes the raw value to the parameter before storing the enum on this item, both
			// stamped with utcTimeStamp.
			Parameter.InternalValue.SetData(Parameter.InternalValue.GetData((ushort)GetEnumValue(data), utcTimeStamp), updater);
			this.SetData(data, utcTimeStamp, updater); 
		}
	}
}
