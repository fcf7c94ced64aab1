/*
 * Exposes a write-only boolean item that power-cycles the device, with the write itself done
 * through WriteSource. CanWrite and IsSupported check the owner's support bits before deferring to
 * the manager or the base class. PowerCyclePort tests the connection, writes true synchronously,
 * waits for the connection to drop, then waits for it to return. PowerCycleMultiplePorts hands a
 * set of ports to the write source adapter. The Manager supplies the connection, the
 * test-connection call and the final write and validate checks.
 */
using System;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
    internal class DsiPowerCycleDeviceValue : BasicChangingData<bool, IStdDriveDeviceInfoClass>, IStdDrivePowerCycleDevice
    {
        public const string PathName = "PowerCycle";

        public DsiPowerCycleDeviceValue(IDsiDeviceInfoClass owner)
            : base(owner, PathName)
        {
        }

        public Result CanWrite
        {
            get
            {
                // Boot mode blocks the reset before the manager is asked; otherwise the manager's
                // own write check decides.
                if (((IChangingData<DsiSupportBits>)((IDsiDeviceInfoClass)Manager).SupportBits).Data.Value.HasFlag(DsiSupportBits.BootMode))
                    return new Result("Cannot reset when in boot mode", 47, @"C:\TFS\UDC\Source\Model\DSI\DeviceInfo\ClassTypes\DsiPowerCycleDeviceValue.cs", "CanWrite");
                return Manager.CanWrite(this);
            }
        }

        public override Datum<bool> Default
        {
            [DebuggerStepThrough]
            get { return GetData(false, DateTime.MinValue); }
        }

        public override string Description
        {
            [DebuggerStepThrough]
            get { return Properties.Resources.ResetDeviceDescription; }
        }

        public IWritable<bool> WriteSource { get; set; }

        public override Datum<bool> GetData(bool value, DateTime utcTimeStamp)
        {
            return new Datum<bool>(value, value.ToString(), utcTimeStamp);
        }

        public ValidateResponse<bool> TryGetValue(string valueString)
        {
            bool b;
            // Boolean.TryParse accepts "true" or "false" in any letter case. Failing that, a byte
            // of 0 or 1 is accepted, so "1" gives true, while "2" parses as a byte but is
            // rejected.
            if (Boolean.TryParse(valueString, out b)) return new ValidateResponse<bool>(b, Result.GetSuccessResult());

            byte i;
            if (byte.TryParse(valueString, out i) && (i == 0 || i == 1))
            {
                b = (i == 1);
                return new ValidateResponse<bool>(b, Result.GetSuccessResult());
            }

            var result = new Result("string was not a boolean or a '0' or '1'.", this.InvalidValueHeader(),
                String.Empty, 109, @"C:\TFS\UDC\Source\Model\DSI\DeviceInfo\ClassTypes\DsiPowerCycleDeviceValue.cs", "TryGetValue");

            return new ValidateResponse<bool>(false, result);
        }

        public ValidateResponse<bool> Validate(bool value)
        {
            // Only true is a meaningful command; false comes back with an error result and goes no
            // further.
            if (!value) return new ValidateResponse<bool>(value, new Result("Can only write true", 125, @"C:\TFS\UDC\Source\Model\DSI\DeviceInfo\ClassTypes\DsiPowerCycleDeviceValue.cs", "Validate"));

            return Manager.Validate(this, true);
        }

        public override bool IsSupported
        {
            get
            {
                // Without the Reset support bit the item is unsupported, whatever the base class
                // reports.
                if (!((IChangingData<DsiSupportBits>)((IDsiDeviceInfoClass)Manager).SupportBits).Data.Value.HasFlag(DsiSupportBits.Reset)) return false;
                return base.IsSupported;
            }
        }

        public bool PowerCyclePort(TaskToken token, TimeSpan timeout)
        {
            Result result = Manager.TestConnection();
            token.ThrowIfEnding(result);
            result = this.SynchronousWrite(true);

            token.ThrowIfEnding(result);
            // Polls up to 20 times at 200 ms intervals, about 4 seconds, until a connection test
            // fails. If no test fails, the loop simply ends and the reconnect wait still runs.
            for (int x = 0; x < 20; x++)
            {
                token.ThrowIfEnding();
                result = Manager.TestConnection();
                if (!result.IsSuccess()) break;
                System.Threading.Thread.Sleep(200);
            }

            // Returns whether the connection came back within timeout.
            return TranslatorConnection.WaitForConnection(token, Manager.Connection, Manager.TestConnection, timeout);
        }

        public Result PowerCycleMultiplePorts(TaskToken token, System.Collections.Generic.IEnumerable<byte> ports)
        {
            // WriteSource must be set to an IDsiPowerCycleAdapter, such as PowerCycleDpiAdapter,
            // for this call to succeed.
            return ((IDsiPowerCycleAdapter)WriteSource).PowerCyclePorts(token, ports);
        }
    }
}
