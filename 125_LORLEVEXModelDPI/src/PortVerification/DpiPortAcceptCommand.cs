/*
 * Writable changing-data node for the port accept command, a set of port flags sent to the device.
 * It can parse text into flags, check a value before writing, and report whether a write is
 * allowed. Write checks are passed to the owning port verification class, which also assigns
 * WriteSource during its Initialize.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System;
using System.Globalization;

namespace LORLEVEX.Model.DPI.PortVerification
{
	internal class DpiPortAcceptCommand : BasicChangingData<PortBitFlags, IDpiPortVerificationClass>, IDpiPortAcceptCommand
	{
		public const string PathName = "PortAcceptCommand";

		public DpiPortAcceptCommand(IDpiPortVerificationClass owner)
			: base(owner, PathName)
		{
		}

		#region BasicChangingData Members

		public override Datum<PortBitFlags> GetData(PortBitFlags value, DateTime utcTimeStamp)
		{
			return new Datum<PortBitFlags>(value, value.ToString(), utcTimeStamp);
		}

		public override string Description
		{
			get { return Resources.Desc_PortAcceptCommand; }
		}

		public override Datum<PortBitFlags> Default
		{
			get
			{
				return GetData((PortBitFlags)0, DateTime.MinValue);
			}
		}

		/// <summary>
		/// Flag names are tried first, so a comma-separated list of names works. After that a plain
		/// byte value is tried.
		/// </summary>
		public ValidateResponse<PortBitFlags> TryGetValue(string valueString)
		{
			PortBitFlags value;
			if (Enum.TryParse(valueString, out value))
				return new ValidateResponse<PortBitFlags>(value, Result.GetSuccessResult());

			byte byteValue;
			if (Byte.TryParse(valueString, out byteValue))
				return new ValidateResponse<PortBitFlags>((PortBitFlags)byteValue, Result.GetSuccessResult());

			// When neither form parses, the response carries zero and a failure that quotes the
			// input text.
			var failResult = new Result("string is not an enum or byte",
								DescriptionHelper.InvalidValueHeader(this),
								String.Format(CultureInfo.CurrentCulture, Resources.ErrorParsePortEnum_Message,
										valueString));

			return new ValidateResponse<PortBitFlags>(0, failResult);
		}

		#endregion
		#region IWritableData<PortBitFlags> Members

		/// <summary>
		/// This stays null when Initialize finds no read-source factory for the connection.
		/// </summary>
		public IWritable<PortBitFlags> WriteSource
		{
			get;
			set;
		}

		#endregion

		public ValidateResponse<PortBitFlags> Validate(PortBitFlags value)
		{
			// With no verification instances, only zero or AllPorts passes here; every other value
			// is rejected before the manager is asked.
			if (Manager.Items.Count == 0 && value != 0 && value != PortBitFlags.AllPorts)
			{ 
					return new ValidateResponse<PortBitFlags> (value,
						new Result("can only accept 0 or ushort.Max?", 
							DescriptionHelper.InvalidValueHeader(this),
							String.Format(CultureInfo.CurrentCulture, Resources.PortAcceptNoInst_Message,
								value.ToString())));
			}
			return Manager.Validate(this, value);
		}

		public Result CanWrite
		{
			// Whether a write is allowed is decided entirely by the owning class.
			get { return Manager.CanWrite(this); }
		}
	}
}
