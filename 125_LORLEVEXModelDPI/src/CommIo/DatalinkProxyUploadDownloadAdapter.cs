/*
 * Two proxy helpers for datalink parameters. DatalinkProxyWriter turns a raw uint into
 * DpiParameterData using the parameter's descriptor. The ProxyWriteTranslator base then sends it
 * to the parameter's internal-value write source, and the conversion reports success for every
 * value. DpiLinkToDeviceProxyReader reads, in one partial retried batch over the manager's
 * connection, the datalink type parameter when present and the link of each legal value's
 * parameter. BeginRead runs that read as a long task and hands the outcome to a callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.CommIo
{
    internal class DatalinkProxyWriter : ProxyWriteTranslator<uint, DpiParameterData>
    {
        private IDpiParameterItem m_parameter;

        public DatalinkProxyWriter(IDpiParameterItem parameter) : base(parameter.InternalValue.WriteSource)
        {
            m_parameter = parameter;
        }

        protected override Result TryCreateProxyValue(uint value, out DpiParameterData proxyValue)
        {
            proxyValue = DpiParameterData.Create(value, m_parameter.Descriptor);

            return Result.GetSuccessResult();
        }
    }

    internal class DpiLinkToDeviceProxyReader : ILongReadable
    {
        private DpiLinkEnableDatalinkValue m_datalinkValue;
        private uint m_messageRatio;

        public uint MessageRatio
        {
            get { return m_messageRatio; }
        }

        public DpiLinkToDeviceProxyReader(DpiLinkEnableDatalinkValue datalinkValue)
        {
            m_datalinkValue = datalinkValue;
            // The ratio is fixed at construction as the count of legal values, and it does not
            // include the optional datalink type read.
            m_messageRatio = (uint)(m_datalinkValue.GetLegalValues().Count);
        }

        public void Read(TaskToken token, UpdatedDataSet updater)
        {
            IList<IReadable> reads = new List<IReadable>();

            if (m_datalinkValue.DatalinkTypeParameter.IsNotNull())
            {
                reads.Add(m_datalinkValue.DatalinkTypeParameter.AnyInstanceData.ReadSource);
            }

            // Each legal value's key must be a full parameter item, because its link is what gets
            // read.
            reads.AddRange(m_datalinkValue.GetLegalValues().Select(i => ((IDpiParameterItem)i.Key).Link.ReadSource).ToList());

            reads.PartialReadAllRetry(token, m_datalinkValue.Manager.Connection, updater);
        }

        public async void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            // A missing callback throws before any read starts.
            Guard.ArgumentNotNull(callback, "callback");

            using (TaskToken token = new TaskToken())
            {
                // The outcome of Read, whether success or failure, is turned into a Result so the
                // callback is reached either way, with a UTC completion time. The token is
                // disposed after the callback returns.
                Result result = await LongTask.StartAction<UpdatedDataSet>(Read, token, updater).AsResult(false);

                callback(new Response<UpdatedDataSet>(userToken, result, updater, DateTime.UtcNow));
            }
        }
    }
}
