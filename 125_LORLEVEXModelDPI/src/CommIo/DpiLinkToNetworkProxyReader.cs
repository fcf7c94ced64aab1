using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>This class is a read proxy to read a datalink value from host manager.</summary>
    /// <remarks> The DataLink (DriveLogix holding register) with the given a register identifier.</remarks>
    /// <seealso cref='ILongReadable' />
    class DpiLinkToNetworkProxyReader : ILongReadable
    {
        private readonly DpiLinkEnableDatalinkValue m_datalinkValue;
        //************************************************************************
        /// <summary>Constructs an instance of DpiLinkToNetworkProxyReader.</summary>
        /// <param name="datalinkValue">A <see cref="DpiLinkEnableDatalinkValue" /> type that defines the datalink.</param>
        //************************************************************************
        public DpiLinkToNetworkProxyReader(DpiLinkEnableDatalinkValue datalinkValue)
        {
            m_datalinkValue = datalinkValue;
        }

        //************************************************************************
        /// <summary>Performs a Read of the Datalink value in the Datalink manager.</summary>
        /// <param name="token">An identifier that is used to cancel the task.</param>
        /// <param name="updater">The records to update from the communication read.</param>
        /// <exception cref="ResultFailureException">Thrown if the operation failed.</exception>
        /// <remarks>The records that are partially read contains only the read data and does not contain
        /// any of the records previous data.</remarks>
        //************************************************************************
        public void Read(TaskToken token, UpdatedDataSet updater)
        {
            // The Int and Real registers are both read because either one may hold the link; the
            // type parameter, when present, tells which one is in use.
            IList<IReadable> records = new List<IReadable>();
            records.Add(m_datalinkValue.IntParameter.Link.ReadSource);
            records.Add(m_datalinkValue.RealParameter.Link.ReadSource);
            if (m_datalinkValue.DatalinkTypeParameter.IsNotNull())
            {
                // The whole type parameter is read and not only this datalink's bit, because the
                // bits of all the datalinks share one value.
                records.Add(m_datalinkValue.DatalinkTypeParameter.AnyInstanceData.ReadSource);
            }
            // A partial read updates only the records that were read, which is the behaviour
            // described in the Read remarks.
            records.PartialReadAllRetry(token, m_datalinkValue.Manager.Connection, updater);
        }
        
        #region ILongReadable Members


        //************************************************************************
        /// <summary>Reads the Datalink value asynchronously.</summary>
        /// <param name="updater">The records to update from the communications read.</param>
        /// <param name="userToken">An <see cref="Object" /> type that contains the user defined value.</param>
        /// <param name="callback">A <see cref="Action&lt;Response&gt;" />delegate to callback method that
        /// will be invoked when the read value request has completed.</param>
        //************************************************************************
        public async void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            Guard.ArgumentNotNull(callback, "callback");
            using ( TaskToken token = new TaskToken() )
            {
                Result result = await LongTask.AsResult(LongTask.StartAction(Read, token, updater), false);
                callback(new Response<UpdatedDataSet>(userToken, result, updater, DateTime.UtcNow));
            }
        }

        /// <summary>
        /// Fixed at 2, and unchanged when the type parameter adds a third record to Read.
        /// </summary>
        public uint MessageRatio
        {
            get { return 2U; }
        }

        #endregion
    }
}
