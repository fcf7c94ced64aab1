//*************************************************************************************************
//  HlpDataAdapter.cs
//  Generic connection adapters for misc connection attributes and associations.
//
//*************************************************************************************************

using System;
using System.Linq;

using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;

//TMPX using static LORLEVEX.Utilities.DeviceLogix.DeviceLogixConstants;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
    /// <summary>Represents the connection to the DPI device attribute or association for the HLP data.</summary>
    /// <seealso cref="LORLEVEX.Model.Core.IReadable" />
    /// <seealso cref="LORLEVEX.Model.Core.IWritable{T}" />      
    public class HlpDataAdapter :
                ILongWritable<ReadOnlyList<Byte>>
    {
        private DeviceLogixPlugin m_dlxAccess;

        #region IReadable Properties

        /// <summary>Gets the message ratio.</summary>
        /// <value>The message ratio.</value>
        public UInt32 MessageRatio
            => 250;

        #endregion IReadable Properties

        #region IReadable Methods

        /// <summary>Begins a sequence of usage to read data and invokes a callback method upon completion (AKA try read /failure).</summary>
        /// <param name="updater">The updated data set.</param>
        /// <param name="userToken">An object passed through to callback.</param>
        /// <param name="callback">The callback.</param>
        /// <exception cref="System.NullReferenceException">Thrown when any null parameter is passed.</exception>     
        public async void BeginRead(UpdatedDataSet updater,
                                    Object userToken,
                                    Action<Response<UpdatedDataSet>> callback)
        {
            Guard.ArgumentNotNull(updater, 
                                  nameof(updater));

            Guard.ArgumentNotNull(callback, 
                                  nameof(callback));

            using (var token = new TaskToken())
            {
                var result = await LongTask.StartAction(Read, 
                                                        token, 
                                                        updater)
                                           .AsResult(false);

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
            // If the upload precheck fails, the method returns without error and the owner's data
            // is left as it was.
            if (!DeviceLogixUploadDownloadAdapter.PreUploadTest(token, m_owner.Manager))
            {
                return;
            }

            // The client's progress dialog is cast to DpiDlxProgress and given the token while the
            // transfer runs, so progress and cancellation apply to this transfer.
            DpiDlxProgress progress = (DpiDlxProgress)m_dlxClient.ProgressDialog;

            progress.TaskData = token;

            // The plugin is told whether the connection is online, because fetching HLP data may
            // differ when offline.
            var isOnline = !m_owner.Manager.Connection.IsOffline();
            var response = m_dlxAccess.GetDeviceLogixHlpData(isOnline);
            
            // The token is detached right after the transfer so the dialog does not hold a token
            // that is about to be disposed.
            progress.TaskData = null;
            
            token.ThrowIfEnding(response.Result);    // For faster exit & recovery
            
            // Full progress is reported only after a successful response; failures leave progress
            // as it was.
            token.Progress.Report(1.0);

            // The received bytes are wrapped in a read-only list before being stored on the owner.
            m_owner.SetData(new ReadOnlyList<byte>(response.Data), 
                            response.ReceiveTimeStamp, 
                            updater);
        }

        #endregion IReadable Methods  

        #region IWritable<ReadOnlyList<Byte>> Methods

        /// <summary>Begins a sequence of usage to write the given value and invokes a callback method upon completion (AKA try write /failure).</summary>
        /// <param name="value">The value to set.</param>
        /// <param name="userToken">An object passed through to callback.</param>
        /// <param name="callback">The callback.</param>
        /// <exception cref="System.NullReferenceException">Thrown when any null parameter is passed.</exception> 
        public async void BeginWrite(ReadOnlyList<byte> value,
                                     Object userToken,
                                     Action<Response> callback)
        {
            Guard.ArgumentNotNull(callback, 
                                  nameof(callback));

            using (var token = new TaskToken())
            {
                var result = await LongTask.StartAction(Write, 
                                                        token, 
                                                        value)
                                           .AsResult(false);

                callback(new Response(userToken, 
                                      result, 
                                      DateTime.UtcNow));
            }
        }

        /// <summary>
        /// Attempts to write, and if successful updates the updated data set.
        /// </summary>
        /// <param name="token">An task token used to allow the user to cancel.</param>
        /// <param name="value">The value to set.</param>
        public void Write(TaskToken token, 
                          ReadOnlyList<Byte> value)
        {
            // If the download precheck fails, the method returns without writing anything and the
            // callback still reports success.
            if (!DeviceLogixUploadDownloadAdapter.PreDownloadTest(token, m_owner.Manager, true))
            {
                return;
            }

            DpiDlxProgress progress = (DpiDlxProgress)m_dlxClient.ProgressDialog;

            progress.TaskData = token;

            // The list is copied to an array because the plugin downloads a plain byte array.
            var result = m_dlxAccess.DownloadDeviceLogixHlpData(value.ToArray());

            progress.TaskData = null;

            // The token is cleared from the dialog before this check, so a failure does not leave
            // it attached.
            token.ThrowIfEnding(result);    // For faster exit & recovery

            token.Progress.Report(1.0);
        }

        /// <summary>Initializes a new instance of the <see cref="HlpDataAdapter" /> class.</summary>
        /// <param name="owner">The owner.</param>  
        /// <param name="plugin">The DeviceLogix plugin.</param>
        public HlpDataAdapter(IDpiDeviceLogixHlpData owner, DeviceLogixPlugin plugin)
        {
            m_owner = owner;
            // The client uses native CIP messages only when the manager allows it; otherwise
            // messages go through the CIP access class.
            m_dlxClient = new DlxClient(plugin, owner.Manager.Owner.CipAccess, owner.Manager.CanSendNativeCipMessages);    // As a client, we can only use native if the class says we can
            m_dlxAccess = plugin;
        }
        #endregion IWritable<ReadOnlyList<Byte>> Methods

        #region Private Fields

        private IDpiDeviceLogixHlpData m_owner;

        private DlxClient m_dlxClient;

        #endregion Private Fields
    }

}
