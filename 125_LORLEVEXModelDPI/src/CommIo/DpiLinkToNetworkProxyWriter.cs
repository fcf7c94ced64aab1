using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Utilities;
using System;
using Math2 = LORLEVEX.Utilities.Math2;

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>This class is a write proxy to write a datalink value to host manager.</summary>
    /// <remarks> The DataLink (DriveLogix holding register) with the given a register identifier.</remarks>
    /// <seealso cref='ILongWritable&lt;UInt32&gt;' />
    class DpiLinkToNetworkProxyWriter : ILongWritable<uint>
    {
        private DpiLinkEnableDatalinkValue m_datalinkValue;
        //************************************************************************
        /// <summary>Constructs an instance of a write proxy for writing a parameters value to a host manager.</summary>
        /// <param name="datalinkValue">A <see cref="DpiLinkEnableDatalinkValue" /> type that defines the datalink.</param>
        //************************************************************************
        public DpiLinkToNetworkProxyWriter(DpiLinkEnableDatalinkValue datalinkValue)
        {
            m_datalinkValue = datalinkValue;
        }

        //************************************************************************
        /// <summary>This method performs an ansynchronous write operation.</summary>
        /// <param name="value">The parameter number to update in the host manager.</param>
        /// <param name="userToken">An <see cref="Object" /> type that contains the user defined value.</param>
        /// <param name="callback">A <see cref="Action&lt;Response&gt;" />delegate to callback method that
        /// will be invoked when the write value request has completed.</param>
        /// <exception cref="ArgumentNullException">Thrown if callback function is null.</exception>
        //************************************************************************
        public void BeginWrite(uint value, object userToken, Action<Response> callback)
        {
            // The callback is required because the response carries the result, and without it
            // nothing would see success or failure.
            if (callback.IsNull())
            {
                throw new ArgumentNullException("callback",
                    "callback must be used so that UpdatedDataSet can be disposed");
            }
            // This range check runs before any task starts, so a bad number throws to the caller
            // at once rather than arriving through the callback.
            if (value > UInt16.MaxValue)
            {
                throw new ArgumentException("Parameter Id is outside of range");
            }
            BeginWriteAsync((ushort)value, userToken, callback);
        }

        private async void BeginWriteAsync(ushort value, object userToken, Action<Response> callback)
        {
            using (TaskToken token = new TaskToken())
            {
                Result result = await LongTask.AsResult(LongTask.StartAction(WriteValues, token, value), false);
                callback(new Response(userToken, result, DateTime.UtcNow));
            }
        }

        /// <summary>
        /// Here the parameter number itself is written into the host's Int or Real register. The
        /// device writer instead sets the link on the parameter.
        /// </summary>
        private void WriteValues(TaskToken userToken, ushort value)
        {
            IDpiParameterItem pi;
            IDpiParameterItem resetParameter = null;
            ((IDpiModuleData)m_datalinkValue.Manager).Parameters.Items.TryGetValue(value, out pi);
            bool isRealData = false;
            // An unknown parameter number is not an error at this point; it is treated as integer
            // data.
            if (pi.IsNotNull() && pi.Descriptor.ParameterType() == DpiParameterType.Single)
            {
                resetParameter = m_datalinkValue.RealParameter;
                isRealData = true;
            }
            else
            {
                resetParameter = m_datalinkValue.IntParameter;
                isRealData = false;
            }
            // When both names refer to the same parameter there is only one register, so the
            // number is written once and the other register is not zeroed.
            if ( m_datalinkValue.IntParameter.RefEquals(m_datalinkValue.RealParameter) )
            {
                resetParameter.Link.WriteSource.WriteRetry(userToken, value, true);
            }
            else
            {
                // Separate registers: the chosen one gets the number and the other gets 0, so the
                // datalink is never fed by both at once.
                IDpiParameterItem writeResetParameter = m_datalinkValue.RealParameter;
                if (isRealData)
                {
                    writeResetParameter = m_datalinkValue.IntParameter;
                    resetParameter = m_datalinkValue.RealParameter;
                }
                resetParameter.Link.WriteSource.WriteRetry(userToken, value, true);
                writeResetParameter.Link.WriteSource.WriteRetry(userToken, (ushort)0, true);
            }
            // The bit update for the type parameter matches DpiLinkToDeviceProxyWriter: bit
            // DatalinkIndex is set for real data and cleared for integer data.
            if (m_datalinkValue.DatalinkTypeParameter.IsNotNull())
            {
                UInt32 prevToWrite = Math2.SetBit(m_datalinkValue.DatalinkTypeParameter.InternalValue.Data.Value.GetUIntToWrite(),
                        (int)m_datalinkValue.DatalinkIndex, isRealData);
                // This write uses its own token, not userToken, so cancelling the caller's task
                // does not reach it.
                using ( TaskToken token = new TaskToken() )
                {
                    m_datalinkValue.DatalinkTypeParameter.InternalValue.WriteSource.WriteRetry(token,
                        DpiParameterData.Create(prevToWrite,
                            m_datalinkValue.DatalinkTypeParameter.Descriptor), true);
                }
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
            if (value > UInt16.MaxValue)
            {
                throw new ArgumentException("Parameter Id is outside of range");
            }
            WriteValues(token, (ushort)value);
        }
        #endregion
        //************************************************************************
    }
}
