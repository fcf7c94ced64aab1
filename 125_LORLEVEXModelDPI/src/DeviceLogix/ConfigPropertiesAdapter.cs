/*
 * Adapts a DeviceLogix configuration-properties owner to the plugin by offering asynchronous read
 * and write operations. BeginRead and BeginWrite each create a TaskToken, run Read or Write
 * through LongTask, and report the resulting Result to the caller's callback along with the user
 * token and a UTC timestamp. Read fetches the properties from the plugin and stores them in the
 * owner. Write sends a value to the plugin, then records it locally and may refresh the manager's
 * HLP data, all within one UpdatedDataSet.
 */
using System;
using LORLEVEX.Model.DPI.CipAccess;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
    /// <summary>
    /// DLX Config Adapter
    /// </summary>
    public class ConfigPropertiesAdapter : IWritable<ConfigProperties>, IReadable
    {
        private IDpiDeviceLogixConfigProperties m_owner;
        private DeviceLogixPlugin m_plugin;

        /// <summary>
        /// Creates a new Adapter
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="plugin"></param>
        public ConfigPropertiesAdapter(
            IDpiDeviceLogixConfigProperties owner, DeviceLogixPlugin plugin)
        {
            m_owner = owner;
            m_plugin = plugin;
        }

        #region IReadable Members

        /// <summary>
        /// Begin the async read
        /// </summary>
        /// <param name="updater"></param>
        /// <param name="userToken"></param>
        /// <param name="callback"></param>
        public async void BeginRead(
            UpdatedDataSet updater, object userToken,
            Action<Response<UpdatedDataSet>> callback)
        {
            // Only updater and callback are guarded, because Read passes updater on to the owner
            // and the result is always delivered through callback.
            Guard.ArgumentNotNull(updater, "updater");
            Guard.ArgumentNotNull(callback, "callback");

            using (TaskToken t = new TaskToken())
            {
                // The method is async void, so this callback is the caller's only signal that the
                // read has finished.
                Result r = await LongTask.StartAction(Read, t, updater).AsResult(false);
                callback(new Response<UpdatedDataSet>(userToken, r, updater, DateTime.UtcNow));
            }
        }

        public void Read(TaskToken token, UpdatedDataSet updater)
        {
            // The plugin is told to go online only when the owner's connection is not offline.
            var d = m_plugin.GetConfigProperties(
                !m_owner.Manager.Connection.IsOffline());
            // This check runs before SetData, so that an ending token or a failed result leaves
            // the owner's data untouched.
            token.ThrowIfEnding(d.Result);
            m_owner.SetData(d.Data, d.ReceiveTimeStamp, updater);
        }

        #endregion

        #region IWritable<ConfigPropertis> Members

        /// <summary>
        /// Start the write
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userToken"></param>
        /// <param name="callback"></param>
        public async void BeginWrite(
            ConfigProperties value, object userToken, Action<Response> callback)
        {
            // The value itself is not guarded and is passed unchanged to Write.
            Guard.ArgumentNotNull(callback, "callback");

            using (TaskToken t = new TaskToken())
            {
                Result r = await LongTask.StartAction(Write, t, value).AsResult(false);
                callback(new Response(userToken, r, DateTime.UtcNow));
            }
        }

        /// <summary>
        /// Performs the write
        /// </summary>
        /// <param name="token"></param>
        /// <param name="value"></param>
        public void Write(TaskToken token, ConfigProperties value)
        {
            Result r = m_plugin.SetConfigProperties(
                value, !m_owner.Manager.Connection.IsOffline());

            token.ThrowIfEnding(r);

            // Both SetData calls share this updater, which is disposed when the block ends.
            using (UpdatedDataSet updater = new UpdatedDataSet(m_owner.Manager.Node))
            {
                // The timestamp is taken now because the written value is stored as-is, not read
                // back from the device.
                m_owner.SetData(value, DateTime.UtcNow, updater);
                if (updater.HasBeenUpdatedLess(
                     m_owner.Manager.HlpData, m_owner))
                {
                    // This call passes false here instead of the online flag used for the write.
                    var dlxResponse = m_plugin.GetDeviceLogixHlpData(false);
                    // If the refresh fails, HlpData is left unchanged, and Write still returns
                    // without error.
                    if (dlxResponse.Result.IsSuccess())
                    {
                        m_owner.Manager.HlpData.SetData(
                            new ReadOnlyList<byte>(dlxResponse.Data),
                            DateTime.UtcNow, updater);
                    }
                }
            }
        }

        #endregion
    }
}
