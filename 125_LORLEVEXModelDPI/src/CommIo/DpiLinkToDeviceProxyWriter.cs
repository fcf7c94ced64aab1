using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;
using System;
using System.Linq;
using System.Collections.Generic;

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>This class is a write proxy to write a parameters value to a
    /// DeviceLogix register.</summary>
    /// <remarks> The DataLink (DriveLogix holding register) with the given a
    /// register identifier.</remarks>
    /// <seealso cref='ILongWritable&lt;UInt32&gt;' />
    class DpiLinkToDeviceProxyWriter : ILongWritable<uint>
    {
        private DpiLinkEnableDatalinkValue m_datalinkValue;

        //************************************************************************
        /// <summary>Constructs an instance of a write proxy for writing a parameters value as a link
        /// to a DeviceLogix register.</summary>
        /// <param name="datalinkValue">A <see cref="DpiLinkEnableDatalinkValue" /> type that defines the datalink.</param>
        //************************************************************************
        public DpiLinkToDeviceProxyWriter(DpiLinkEnableDatalinkValue datalinkValue)
        {
            m_datalinkValue = datalinkValue;
         }

        //************************************************************************
        /// <summary>This method the values of a register using a Async operation Begin/EndWrite.</summary>
        /// <param name="value">A <see cref="UInt32" /> type that contains the new register value.</param>
        /// <param name="userToken">An <see cref="Object" /> type that contains the user defined value.</param>
        /// <param name="callback">A <see cref="Action&lt;Response&gt;" />delegate to callback method that
        /// will be invoked when the write value request has completed.</param>
        //************************************************************************
        public void BeginWrite(uint value, object userToken, Action<Response> callback)
        {
            Guard.ArgumentNotNull(callback, "callback");
            BeginWriteAsync(value, userToken, callback);
        }

        private async void BeginWriteAsync(uint value, object userToken, Action<Response> callback)
        {
            using (TaskToken token = new TaskToken())
            {
                // Every parameter whose link currently points at this datalink's Int or Real
                // register, so that the link can be moved off them before it is set on the new
                // parameter.
                IList<ushort> parameterNumbersToReset =
                    m_datalinkValue.GetLegalValues().Select(x => (IDpiParameterItem)x.Key)
                                   .Where(x => x.Link.Data.Value == m_datalinkValue.IntParameter.Instance ||
                                               x.Link.Data.Value == m_datalinkValue.RealParameter.Instance)
                                   .Select(x => x.Instance).ToList();
                // The value is a parameter number, cast to ushort here without a range check,
                // unlike Write, which rejects values above UInt16.MaxValue.
                Result result = await LongTask.AsResult(LongTask.StartAction(WriteValues, token, (ushort)value,
                                                                    parameterNumbersToReset), false);
                // The callback is always invoked, with the failure carried in the result, because
                // LongTask.AsResult turns a thrown exception into a Result.
                callback(new Response(userToken, result, DateTime.UtcNow));
            }
        }

        private void WriteValues(TaskToken userToken, ushort parameterNumberToWriteTo,
                                    IList<ushort> parameterNumbersToReset)
        {
            // Clearing the old links first leaves the datalink fed by at most one parameter; the
            // target itself is skipped so that its link is not zeroed and then rewritten.
            foreach (ushort instance in parameterNumbersToReset)
            {
                if (parameterNumberToWriteTo != instance)
                {
                    ((IDpiModuleData)m_datalinkValue.Manager).Parameters.Items[instance].Link.WriteSource.WriteRetry(userToken, (ushort)0, true);
                }
            }
            IDpiParameterItem pi;
            ((IDpiModuleData)m_datalinkValue.Manager).Parameters.Items.TryGetValue(parameterNumberToWriteTo, out pi);
            bool isRealData = false;
            ushort itemToWrite = 0;
            // A Single (float) parameter is linked to the Real register and anything else to the
            // Int register. A number that is not in the parameter list also takes the Int path.
            if (pi.IsNotNull() && pi.Descriptor.ParameterType() == DpiParameterType.Single)
            {
                itemToWrite = m_datalinkValue.RealParameter.Instance;
                isRealData = true;
            }
            else
            {
                itemToWrite = m_datalinkValue.IntParameter.Instance;
                isRealData = false;
            }
            // pi comes from TryGetValue and is null when the number is unknown, such as zero for
            // no link; then there is no parameter to link and only the old links stay cleared.
            if (pi.IsNotNull())
            {
                pi.Link.WriteSource.WriteRetry(userToken, itemToWrite, true);
            }
            if (m_datalinkValue.DatalinkTypeParameter.IsNotNull())
            {
                // The type parameter keeps one bit per datalink, indexed by DatalinkIndex: set
                // means real, clear means integer. For example, index 3 with a current value of
                // 0x01 gives 0x09 for a real link and 0x01 for an int link. The other bits are
                // kept.
                UInt32 prevToWrite = Math2.SetBit(m_datalinkValue.DatalinkTypeParameter.InternalValue.Data.Value.GetUIntToWrite(),
                        (int)m_datalinkValue.DatalinkIndex, isRealData);
                m_datalinkValue.DatalinkTypeParameter.InternalValue.WriteSource.WriteRetry(userToken,
                    DpiParameterData.Create(prevToWrite,
                        m_datalinkValue.DatalinkTypeParameter.Descriptor), true);
            }
        }
        //************************************************************************
        #region ILongWritable<uint> Members

        //************************************************************************
        /// <summary>Writes the data.
        /// This is a long-running call as defined by <see cref="Core.LongTask" />.</summary>
        /// <param name="token">An identifier that is used to cancel the task.</param>
        /// <param name="value">The value to write.</param>
        //************************************************************************
        public void Write(TaskToken token, uint value)
        {
            // Parameter numbers are 16-bit, so this rejects larger values instead of letting them
            // be truncated by the cast.
            if (value > UInt16.MaxValue)
            {
                throw new ArgumentException("Parameter Id is outside of range");
            }
            // Built from the current links in the same way as BeginWrite, so that both entry
            // points clear the same parameters.
            IList<ushort> parameterNumbersToReset =
                    m_datalinkValue.GetLegalValues().Select(x => (IDpiParameterItem)x.Key).Where(x => x.Link.Data.Value == m_datalinkValue.IntParameter.Instance ||
                                                                                                    x.Link.Data.Value == m_datalinkValue.RealParameter.Instance)
                                   .Select(x => x.Instance).ToList();
            WriteValues(token, (ushort)value, parameterNumbersToReset);
        }

        #endregion
        //************************************************************************
    } // DpiLinkToDeviceProxyWriter class
}
