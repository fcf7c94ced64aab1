/*
 * Reads the live reference and feedback definition for this port over the DPI connection and
 * stores it on the owning definition value. Read sends the class message from
 * ClassReferenceFeedbackDpiAdapter, and TryParseData decodes the reply into scale descriptors,
 * units and limits. Read then looks up this port's drive control parameters on the connected
 * module. If it finds them, it reads the current internal reference and builds a
 * DsiReferenceFeedback with that value as the last field. BeginRead runs Read as a long task with
 * its own token and reports the outcome through the caller's callback.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Model.DSI.DeviceOtherInfo;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;

namespace LORLEVEX.Model.DSI.ControlIo
{
    public class ReferenceFeedbackLiveAdapter : ILongReadable
    {
        private IDsiRefFdbkDefinitionValue m_owner;
        private IConnection m_connection;

        public ReferenceFeedbackLiveAdapter(IDsiRefFdbkDefinitionValue owner)
        {
            m_owner = owner;
            // The connection is captured once at construction, so later reads use that same
            // connection object.
            m_connection = m_owner.Manager.Connection;
        }

        public void Read(TaskToken token, UpdatedDataSet updater)
        {
            DpiMessage readMessage =
                ClassReferenceFeedbackDpiAdapter.GetReadMessage(((IStdDriveModuleData)m_owner.Manager).PortNumber, false);

            // Sends the request and decodes the reply with TryParseData below. The returned sd
            // carries the decoded DsiReferenceFeedback and the receive time.
            var sd = m_connection.BasicSyncRead<DsiReferenceFeedback>(readMessage, this.TryParseData);

            IDsiDeviceOtherInfoClass otherInfo = null;
            DsiReferenceFeedback newReferenceFeedback = null;
            PortControlParameters portCtrlParameter;
            // The null-conditional yields null when no module is connected, and comparing with
            // true treats that as false. The branch also needs the control-parameter collection to
            // exist and to hold an entry at this port number.
            if (((IDsiModuleData)m_owner.Manager).Node.ConnectedModule?.Data.TryGetValue(out otherInfo) == true &&
                otherInfo.CommDriveControlParameters.IsNotNull() &&
                otherInfo.CommDriveControlParameters.TryGetAtReadOnly((int)((IStdDriveModuleData)m_owner.Manager).PortNumber, out portCtrlParameter))
            {
                // The internal reference is read with retries under the caller's token, which is a
                // separate request after the definition read.
                int refInt = portCtrlParameter.Reference.InternalValue.ReadRetry(token, false).Value.Value;

                // Rebuilds the parsed definition with the live internal reference in the last
                // position, where TryParseData put the message's preload value. The descriptors
                // and units pass through unchanged.
                newReferenceFeedback = new DsiReferenceFeedback(
                                                                sd.Data.FeedbackDescriptor,
                                                                sd.Data.FeedbackUnits,
                                                                (UInt16)sd.Data.FeedbackMinimum,
                                                                (UInt16)sd.Data.FeedbackMaximum,
                                                                sd.Data.ReferenceDescriptor,
                                                                sd.Data.ReferenceUnits,
                                                                (UInt16)sd.Data.ReferenceMinimum,
                                                                (UInt16)sd.Data.ReferenceMaximum,
                                                                (UInt16)(refInt));
            }

            // When the lookup above fails, null is stored. The timestamp comes from the definition
            // reply, not from the reference read.
            m_owner.SetData(newReferenceFeedback, sd.ReceiveTimeStamp, updater);
        }

        public UInt32 MessageRatio
        {
            get { return (uint)2; }
        }
        /// <summary>
        /// Runs Read on a long task and turns its outcome into a Result. It then calls back with
        /// the same updater and the current UTC time, after the token has been disposed.
        /// </summary>
        public async void BeginRead(UpdatedDataSet updater, Object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            Guard.ArgumentNotNull(callback, "callback");

            Result result = null;

            using (TaskToken token = new TaskToken())
            {
                result =
                    (await
                     LongTask.AsResult(
                         LongTask.StartAction<UpdatedDataSet>(
                             this.Read,
                             token,
                             updater),
                         false));
            }

            callback(new Response<UpdatedDataSet>(userToken, result, updater, DateTime.UtcNow));
        }

        /// <summary>
        /// On a parse failure the value is null and the parser's error is returned unchanged.
        /// </summary>
        protected Result TryParseData(Byte[] data, ref Int32 startIndex, out DsiReferenceFeedback value)
        {
            ReferenceAndFeedbackInformation rafInfo;
            Result readResult = ClassReferenceFeedbackDpiAdapter.TryParseData(data, ref startIndex, out rafInfo);
            if (readResult.IsSuccess() == false)
            {
                value = null;
                return readResult;
            }

            value = new DsiReferenceFeedback(
                                            new DsiParameterDescriptor()
                                            {
                                                ScaleBase = rafInfo.FeedbackBase,
                                                ScaleDivisor = (UInt16)Math.Pow(10, ((DpiParameterDescriptor)rafInfo.FeedbackDescriptor).GetDecimalPlaces()),
                                                ScaleMultiplier = rafInfo.FeedbackMultiplier,
                                                ScaleOffset = rafInfo.FeedbackOffset,
                                                ParameterType = GetParameterType((DpiParameterDescriptor)rafInfo.FeedbackDescriptor),
                                            },
                                            rafInfo.FeedbackUnits,
                                            (UInt16)rafInfo.FeedbackMinimumValue,
                                            (UInt16)rafInfo.FeedbackMaximumValue,
                                            new DsiParameterDescriptor()
                                            {
                                                ScaleBase = rafInfo.ReferenceBase,
                                                ScaleDivisor = (UInt16)Math.Pow(10, ((DpiParameterDescriptor)rafInfo.ReferenceDescriptor).GetDecimalPlaces()),
                                                ScaleMultiplier = rafInfo.ReferenceMultiplier,
                                                ScaleOffset = rafInfo.ReferenceOffset,
                                                ParameterType = GetParameterType((DpiParameterDescriptor)rafInfo.ReferenceDescriptor),
                                            },
                                            rafInfo.ReferenceUnits,
                                            (UInt16)rafInfo.ReferenceMinimumValue,
                                            (UInt16)rafInfo.ReferenceMaximumValue,
                                            (UInt16)rafInfo.ReferencePreloadValue);
            return Result.GetSuccessResult();
        }


        /// <summary>
        /// Only Int16 descriptors are recognised, and the sign flag selects SignedShort over
        /// UnsignedShort. Any other type logs a warning and is treated as UnsignedShort.
        /// </summary>
        private static DsiParameterType GetParameterType(DpiParameterDescriptor descriptor)
        {
            switch (descriptor.ParameterType())
            {
                case DpiParameterType.Int16:
                    {
                        if (descriptor.HasFlag(DpiParameterDescriptor.SignType))
                        {
                            return DsiParameterType.SignedShort;
                        }
                        return DsiParameterType.UnsignedShort;
                    }
                default:
                    Logger.Instance.Warn("Invalid Reference Descriptor");
                    break;
            }
            return DsiParameterType.UnsignedShort;
        }
    }
}
