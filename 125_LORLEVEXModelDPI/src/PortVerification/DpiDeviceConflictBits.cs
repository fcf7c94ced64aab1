/*
 * Changing-data node for the class-level conflict bits, registered on the port verification class
 * under the path "DeviceConflictBits". The class's Initialize gives it a read source and starts
 * the opening read.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.Model.DPI.PortVerification
{
	internal class DpiDeviceConflictBits : BasicChangingData<ConflictBits, IDpiPortVerificationClass>, IDpiDeviceConflictBits
	{
		public const string PathName = "DeviceConflictBits";

		public DpiDeviceConflictBits(IDpiPortVerificationClass owner)
			: base(owner, PathName)
		{
		}

		#region BasicChangingData Members

		public override Datum<ConflictBits> GetData(ConflictBits value, DateTime utcTimeStamp)
		{
			// The text form is whatever ConflictBits.ToString returns, stamped with the given UTC
			// time.
			return new Datum<ConflictBits>(value, value.ToString(), utcTimeStamp);
		}

		public override string Description
		{
			get { return Resources.DeviceConflictBitsDescription; }
		}

		public override Datum<ConflictBits> Default
		{
			get
			{
				// Before any read, the default has every flag set empty and a DateTime.MinValue
				// timestamp.
				return GetData(new ConflictBits(0, 0, 0, 0, 0), DateTime.MinValue);
			}
		}

		#endregion
	}
}
