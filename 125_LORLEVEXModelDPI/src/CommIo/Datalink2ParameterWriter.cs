using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Utilities;
using System;
using Math2 = LORLEVEX.Utilities.Math2;

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary> A Write proxy class for the DatalinkValue.MainParameter that writes to both the DatalinkValue.MainParameter
    /// and the DatalinkValue.AdditionalParameter.</summary>
    /// <remarks>Creation Date: 25-May-2010</remarks>
    /// <seealso cref='IWritable&lt;UInt32&gt;' />
    class Datalink2ParameterWriter : IWritable<uint>
    {
        /// <summary>
        /// m_mainParameter is required; m_secondParameter may be null, and then only the main
        /// parameter is ever written.
        /// </summary>
        private IDpiParameterItem m_mainParameter;
        private IDpiParameterItem m_secondParameter;
        //------------------------------------------------------------------------
        /// <summary>Constructs a instance of a class that is used to write mainPars value to both
        /// mainPar and secondPar parameters.</summary>
        /// <param name="mainPar">A <see cref="IDpiParameterItem" /> that defines the main DPI parameter to write.</param>
        /// <param name="secondPar">A <see cref="IDpiParameterItem" /> that defines the DPI parameter to write
        /// when mainPar write value cross the 16bit boundary.</param>
        //------------------------------------------------------------------------
        public Datalink2ParameterWriter(IDpiParameterItem mainPar, IDpiParameterItem secondPar)
        {
            Guard.ArgumentNotNull(mainPar, "mainPar");
            m_mainParameter = mainPar;
            m_secondParameter = secondPar;
        }

        #region IWritable<uint> Members

        //--------------------------------------------------------------------
        //  IWritable::BeginWrite
        //--------------------------------------------------------------------
        /// <summary>This method preforms an ansycronous write of the data to the DPI device.</summary>
        /// <param name="value">The data containing the value to write.</param>
        /// <param name="userToken">An <see cref="Object" /> type that contains the user defined value.</param>
        /// <param name="callback">An <see cref="Action&lt;Response&gt;" />delegate to callback method that
        /// will be invoked when the write value request has completed.</param>
        //------------------------------------------------------------------------
        public void BeginWrite(uint value, object userToken, Action<Response> callback)
        {
            Guard.ArgumentNotNull(callback, "callback");
            // The second parameter is written when the new value is a known 32-bit parameter, or
            // when it currently holds one, in which case it is cleared to 0. Otherwise it is left
            // as it is.
            bool writeSecond = false;
            uint secondParToWrite = value;
            if (m_secondParameter.IsNotNull())
            {
                if (ParameterValueDatalinkValue.IsKnown32BitParameter(value, m_mainParameter.Manager))
                {
                    writeSecond = true;
                }
                else if (ParameterValueDatalinkValue.IsKnown32BitParameter(
                    m_secondParameter.InternalValue.Data.Value.GetUIntToWrite(),
                                    m_mainParameter.Manager))
                {
                    writeSecond = true;
                    secondParToWrite = 0;
                }
            }
            Object lockObj = new Object();
            int returnCount = 0;
            Result result = Result.GetSuccessResult();
            // One callback is shared by both writes. It counts the responses and ORs their results
            // into result under the lock.
            Action<Response> internalCallback = delegate(Response r)
            {
                Action<Response> cb = null;
                Result combined = r.Result;
                lock ( lockObj )
                {
                    returnCount++;
                    result |= r.Result;
                    // After the last expected response, callback is set to null so later calls see
                    // nothing to invoke. That includes the catch block after a partial start.
                    if (returnCount == (writeSecond ? 2 : 1))
                    {
                        cb = callback;
                        combined = result;
                        callback = null;
                    }
                }
                if ( cb.IsNotNull() )
                {
                    // cb is the caller's callback, so it is invoked once with the combined
                    // result of all responses.
                    cb(new Response(userToken, combined, DateTime.UtcNow));
                }
            };
            try
            {
                ((IDpiParameterItem)m_mainParameter).InternalValue.WriteSource.BeginWrite(((IDpiBasicParameterItem)m_mainParameter).GetInternalValue(value),
                                userToken, internalCallback);
                if (writeSecond)
                {
                    ((IDpiParameterItem)m_secondParameter).InternalValue.WriteSource.BeginWrite(((IDpiBasicParameterItem)m_secondParameter).GetInternalValue(secondParToWrite),
                        userToken, internalCallback);
                }
            }
            catch (Exception e)
            {
                // If starting a write throws, the caller is notified once with the exception,
                // provided no earlier path has already taken the callback.
                Action<Response> cb = null;
                lock ( lockObj )
                {
                    cb = callback;
                    callback = null;
                }
                if ( cb.IsNotNull() )
                {
                    cb(new Response(userToken, e.GetAsResult(), DateTime.UtcNow));
                }
            }
        }

        #endregion
    } // class
}
