/*
 * Represents a reset command for a drive, whose value is a boolean of which only true may be
 * written. CanWrite refuses while the device is in boot mode or while any protection level is set,
 * and otherwise defers to the manager. PowerCyclePort tests the connection, writes true, polls
 * until the connection drops, and then waits for it to return. PowerCycleMultiplePorts hands a
 * batch of ports, each tagged for virtual routing, to WriteSource, which must be an
 * IDpiPowerCycleAdapter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    internal class DpiPowerCycleDeviceValue : BasicChangingData<bool, IStdDriveDeviceInfoClass>, IStdDrivePowerCycleDevice
    {
        public const string PathName = "PowerCycle";

        public DpiPowerCycleDeviceValue(IDpiDeviceInfoClass owner)
            : base(owner, PathName)
        { }

        public Result CanWrite
        {
            get 
            {
                // Boot mode is judged from the current support-bit data value, not from the
                // constant options.
                if (DpiInterpreter.IsInBootMode(((IDpiDeviceInfoClass)Manager).SupportBits.Data.Value))
                    return new Result("Cannot reset when in boot mode");


                // Any bit under ProtectionLevelMask in the current protection mode blocks a reset.
                if (((IDpiDeviceInfoClass)Manager).ProtectionMode.Data.Value.HasAnyFlag(ProtectionLevels.ProtectionLevelMask))
                    return new Result("Cannot reset while Implicit Security is active", string.Empty, string.Empty);

                return Manager.CanWrite(this); 
            }
        }

        #region [ IChangingData Overloads ]

		public override Datum<bool> Default
		{
			get { return GetData(false); }
		}

		public override string Description
		{
			get { return LORLEVEX.Model.DPI.Properties.Resources.ResetDeviceDescription; }
		}

		public override Datum<bool> GetData(bool value, System.DateTime utcTimeStamp)
		{
            return new Datum<bool>(value, value.ToString(CultureInfo.CurrentCulture), utcTimeStamp);
		}

		public ValidateResponse<bool> TryGetValue(string valueString)
		{
			bool value;
			// Boolean.TryParse accepts "true" or "false" in any case; failing that, only the
			// digits 0 or 1 are taken, so "2" or "yes" fall through to the error.
			if (Boolean.TryParse(valueString, out value))
				return new ValidateResponse<bool>(value, Result.GetSuccessResult());
			byte uValue;
			if (byte.TryParse(valueString, out uValue) && ((uValue == 0) || (uValue == 1)))
			{
				value = (uValue == 1);
				return new ValidateResponse<bool>(value, Result.GetSuccessResult());
			}
			var result = new Result("string was not a boolean or a '0' or '1'.", DescriptionHelper.InvalidValueHeader(this), string.Format(CultureInfo.CurrentCulture, LORLEVEX.Model.DPI.Properties.Resources.ErrorParseBoolean_Msg, valueString));
            // On failure the value is false and is paired with an error result, so callers must
            // check the result, not the value.
            return new ValidateResponse<bool>(false, result);
		}

		public ValidateResponse<bool> Validate(bool value)
		{
			// A false value is rejected here before manager validation runs.
			if (!value)
				return new ValidateResponse<bool>(value, new Result("Can only write true"));
			return Manager.Validate(this, true);
		}

		public override bool IsSupported
		{
			get
			{
				if (!((IDpiDeviceInfoClass)Manager).SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.Reset))
					return false;
				return base.IsSupported;
			}
		}

		#endregion

        public bool PowerCyclePort(TaskToken token, TimeSpan timeout)
        {
            Result result = Manager.TestConnection();
            token.ThrowIfEnding(result);

            // Writing true through the normal synchronous write path is what triggers the reset.
            result = this.SynchronousWrite(true);
            token.ThrowIfEnding(result);

            // Polls up to 20 times at 200 ms (about 4 seconds) for the connection test to fail,
            // showing the device went down. If it never fails, the loop simply ends and the
            // reconnect wait still runs.
            for (int i = 0; i < 20; ++i)
            {
                token.ThrowIfEnding();
                result = Manager.TestConnection();
                if (!result.IsSuccess())
                    break;
                Thread.Sleep(200);
            }

            // The timeout applies only to waiting for reconnection, and the result of that wait is
            // returned.
            return Core.TranslatorConnection.WaitForConnection(token, Manager.Connection, Manager.TestConnection, timeout);
        }

        public Result PowerCycleMultiplePorts(TaskToken token, IEnumerable<byte> ports)
        {
            // A port goes to its virtual path when the node has an entry for it with a non-null
            // Virtual; a missing port gives false.
            Func<byte, bool> sendToVirt = (byte p) => ((LORLEVEX.Model.DPI.Node.IDpiNode)Manager.Node).Ports.TryGetValueOrDefaultReadOnly(p)?.Virtual != null; 
            // The cast throws if WriteSource is not an IDpiPowerCycleAdapter. The port tuples are
            // produced lazily by Select.
            return ((IDpiPowerCycleAdapter)WriteSource).PowerCyclePorts(token, ports.Select(a => new Tuple<byte, bool>(a, sendToVirt.Invoke(a))));
        }

        public IWritable<bool> WriteSource { get; set; }
    }
}
