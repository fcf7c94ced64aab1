//*************************************************************************************************
//  LogicEnableAdapter.cs
//  Generic connection adapters for the logic enable attribute.
//
//*************************************************************************************************

using System;

using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;

//TMPX using static LORLEVEX.Utilities.DeviceLogix.DeviceLogixConstants;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
    /// <summary>Represents the connection to the DPI device attribute or association for the logic enable data.</summary>
    /// <seealso cref="LORLEVEX.Model.Core.IReadable" />
    /// <seealso cref="LORLEVEX.Model.Core.IWritable{T}" />  
    public class LogicEnableAdapter :
                IWritable<LogicEnabledStatus>,
                IReadable
    {
        #region IReadable

        /// <summary>Begins a sequence of usage to read data and invokes a callback method upon completion (AKA try read /failure).</summary>
        /// <param name="updater">The updated data set.</param>
        /// <param name="userToken">An object passed through to callback.</param>
        /// <param name="callback">The callback.</param>
        /// <exception cref="System.NullReferenceException">Thrown when any null parameter is passed.</exception>          
        public async void BeginRead(UpdatedDataSet updater,
                                    Object userToken,
                                    Action<Response<UpdatedDataSet>> callback)
        {
            // Both arguments are checked before the task starts because the callback must be
            // callable and the updater receives the result.
            Guard.ArgumentNotNull(updater,
                                  nameof(updater));

            Guard.ArgumentNotNull(callback,
                                  nameof(callback));

            using (var token = new TaskToken())
            {
                // Read runs as a long task; AsResult(false) turns a failure or cancellation into a
                // result passed to the callback instead of a thrown exception.
                var result = await LongTask.StartAction(Read,
                                                        token,
                                                        updater)
                                           .AsResult(false);

                // The callback is always invoked, with either success or the failure result, and
                // carries the caller's token back unchanged.
                callback(new Response<UpdatedDataSet>(userToken,
                                                      result,
                                                      updater,
                                                      DateTime.UtcNow));
            }
        }

        /// <summary>Attempts to read data and update the given stream.</summary>
        /// <param name="token">A token used to issue quit requests.</param>
        /// <param name="updater">the updated data set.</param>
        public void Read(TaskToken token,
                         UpdatedDataSet updater)
        {
            var response = m_plugin.GetLogicEnable();

            // A failed device response stops the task here so the owner is not updated with bad
            // data.
            token.ThrowIfEnding(response.Result);

            m_owner.SetData(response.Data, 
                            response.ReceiveTimeStamp, 
                            updater);
        }

        #endregion IReadable

        #region IWritable<LogicEnabled.Status>

        /// <summary>Begins a sequence of usage to write the given value and invokes a callback method upon completion (AKA try write /failure).</summary>
        /// <param name="value">The value to set.</param>
        /// <param name="userToken">An object passed through to callback.</param>
        /// <param name="callback">The callback.</param>
        /// <exception cref="System.NullReferenceException">Thrown when any null parameter is passed.</exception>          
        public async void BeginWrite(LogicEnabledStatus value,
                                     Object userToken,
                                     Action<Response> callback)
        {
            // value is not checked, because a status value may be passed as is.
            Guard.ArgumentNotNull(callback, 
                                  nameof(callback));

            using (var token = new TaskToken())
            {
                // The write runs inside a long task so failures come back to the callback as a
                // result instead of escaping this async void method.
                var result = await LongTask.StartAction(Write, 
                                                        token, 
                                                        value)
                                           .AsResult(false);

                callback(new Response(userToken, 
                                      result, 
                                      DateTime.UtcNow));
            }
        }

        /// <summary>Attempts to write, and if successful updates the updated data set.</summary>
        /// <param name="token">A token used to issue quit requests.</param>
        /// <param name="value">The value to set.</param>
        public void Write(TaskToken token,
                          LogicEnabledStatus value)
        {
            var response = m_plugin.SetLogicEnable(value);

            // On failure the task ends before the owner is updated, so the stored status stays as
            // it was.
            token.ThrowIfEnding(response.Result);

            // Since there is no way to set the updater, completely create a new object
            using (var updater = new UpdatedDataSet(m_owner.Manager.Node))
            {
                // The owner stores the status returned by the device, not the requested value, so
                // the model reflects what the device accepted.
                m_owner.SetData(response.Data, 
                                response.ReceiveTimeStamp, 
                                updater);
            }
        }

        #endregion IWritable<LogicEnabled.Status>

        #region ADAPTER SETUP STUFF

        /// <summary>Initializes a new instance of the <see cref="LogicEnableAdapter" /> class.</summary>
        /// <param name="owner">The owner.</param>  
        /// <param name="plugin">The DeviceLogix plugin.</param>
        public LogicEnableAdapter(IDpiDeviceLogixLogicEnable owner, DeviceLogixPlugin plugin)
        {
            m_owner = owner;
            m_plugin = plugin;
        }

        #endregion ADAPTER SETUP STUFF

        #region Private Fields

        private IDpiDeviceLogixLogicEnable m_owner;

        private DeviceLogixPlugin m_plugin;

        #endregion Private Fields
    }
}
