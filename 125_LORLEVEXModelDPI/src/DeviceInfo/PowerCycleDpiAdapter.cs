/*
 * Sends a power-cycle command over DPI as a write-only translator. It also implements
 * IDpiPowerCycleAdapter to issue the same command to several ports in turn. GetWriteMessage builds
 * a high-priority Set of attribute 3 in class 0x01 carrying the single byte 0x03. InitWrite
 * targets the owner's own port, while PowerCyclePorts targets each port in the list. Reading and
 * parsing throw NotSupportedException, and both write paths call Connection.SetTranslatorError
 * once sending is done.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    public class PowerCycleDpiAdapter : DpiItemWriteTranslator<Boolean>, IDpiPowerCycleAdapter
    {
        public PowerCycleDpiAdapter(IStdDrivePowerCycleDevice owner, IConnection connection)
            : base(owner, connection)
        {
        }

        /// <summary>
        /// The written bool plays no part in the message; the payload is always the one byte 0x03.
        /// </summary>
        public static DpiMessage GetWriteMessage(byte portNumber, bool virtualPort)
        {
            var result = new DpiMessage();
            result.ServiceType = DpiService.DpiSet;
            result.Path = DpiParsing.GetMessagePath(portNumber, virtualPort);
            result.ClassNumber = 0x01;
            result.InstanceNumber = 0;
            result.AttributeNumber = 3;
            result.ServiceData = new byte[] { 0x03 };
            result.Priority = MessagePriority.High;
            return result;
        }

        #region DpiItemWriteTranslator<bool> Overrides

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            throw new NotSupportedException("cannot read fault command");
        }

        /// <summary>
        /// Owner.Manager must be an IDpiDeviceInfoClass, and the target is its own port and virtual
        /// flag.
        /// </summary>
        protected override OnlineMessage InitWrite(bool value, out object translatorToken)
        {
            var owner = (IDpiDeviceInfoClass)Owner.Manager;
            translatorToken = null;
            var request = GetWriteMessage(owner.Port.Number, owner.IsVirtualDevice);
            return request;
        }

        /// <summary>
        /// SetTranslatorError runs before the base class interprets the response, so it happens
        /// whatever the response contains.
        /// </summary>
        protected override Result InterpretWrite(OnlineResponseMessage response, bool writtenValue, object translatorToken)
        {
            Connection.SetTranslatorError();
            return base.InterpretWrite(response, writtenValue, translatorToken);
        }

        #endregion

        #region IDpiPowerCycleAdapter Impl

        /// <summary>
        /// Sends one command per (port number, virtual flag) tuple and waits on each before the
        /// next. Returns the first failed send result. Returns success if every send succeeds or if
        /// the connection stops being Connected after a send; in both early-return cases the
        /// remaining ports are skipped.
        /// </summary>
        public Result PowerCyclePorts(TaskToken token, System.Collections.Generic.IEnumerable<Tuple<byte, bool>> ports)
        {
            if (Connection.Status != StatusConnection.Connected)
            {
                return new Result("Comm is already down, can't do anything");
            }
            try
            {
                foreach (var portInfo in ports)
                {
                    var msg = GetWriteMessage(portInfo.Item1, portInfo.Item2);
                    // Blocks on the task's Result, so the sends happen one after another on the
                    // caller's thread.
                    var result = Connection.SendSyncIfValid(msg).Result;
                    if (Connection.Status != StatusConnection.Connected)
                    {
                        return Result.GetSuccessResult();
                    }
                    if (!result.IsSuccess())
                    {
                        return result;
                    }
                }
            }
            finally
            {
                // Runs on every exit from the try, including early returns and exceptions, so
                // progress always ends at 1.0 once sending has started.
                Connection.SetTranslatorError();
                token.Progress.Report(1.0);
            }
            return Result.GetSuccessResult();
        }

        #endregion

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out bool value)
        {
            throw new NotSupportedException();
        }
    }
}
