/*
 * Reads a drive's full rating over the DPI connection and stores it in the owning rating manager.
 * Read first reads the rating code, then the duty-mode and voltage-class parameters named by the
 * catalog data, which are folded into one options byte. The code and the byte become a
 * FullRatingData that the owner timestamps and publishes through the updater. BeginRead runs the
 * same Read on a background task and reports the outcome through a callback.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.RatingTable
{
    public class FullRatingDataDpiProxyReadAdapter : ILongReadable
	{
		private IDpiRatingManagement m_owner;
        private IConnection m_comm;
		
		public FullRatingDataDpiProxyReadAdapter(IDpiRatingManagement owner,
            ushort voltageClassParameter, 
            ushort dutyModeParameter)
		{
            m_owner = owner;
            m_comm = owner.Manager.Connection;
		}

		/// <summary>
		/// The owner receives data only after all three reads have returned, and GetData stamps the
		/// combined value with the UTC time taken at that point.
		/// </summary>
		public void Read(TaskToken token, UpdatedDataSet updater)
		{
            // Reads the code through the token so that a failed response is not taken as data.
            uint ratingCode = token.TryResponse(ReadRatingCode);
			byte ratingData = ReadRatingOptions(token);

			m_owner.SetData(m_owner.GetData(new FullRatingData(ratingCode, ratingData), DateTime.UtcNow), updater);
		}

        private byte ReadRatingOptions(TaskToken token)
		{
			var manager = m_owner.Manager;
            var portNumber = manager.Port.Number;
            var isVirtual = manager.IsVirtualDevice;

			// Duty mode is read first and held, so it can be passed together with the
			// voltage-class value into GetRatingOptions.
			uint dutyModeValue = token.TryResponse<IConnection, DpiMessage, DpiExtensions.TryParseDel<uint>, uint>(DpiExtensions.BasicSyncRead<uint>,
				manager.Connection,
				ParametersValueDpiAdapter.GetReadMessage(manager.PortNumber, manager.IsVirtualDevice, manager.CatalogData.ActualDutyModeParameter),
				ParametersValueDpiAdapter.TryParseData);

			return FullRatingData.GetRatingOptions(token.TryResponse<IConnection, DpiMessage, DpiExtensions.TryParseDel<uint>, uint>(DpiExtensions.BasicSyncRead<uint>,
				manager.Connection,
				ParametersValueDpiAdapter.GetReadMessage(manager.PortNumber, manager.IsVirtualDevice, manager.CatalogData.ActualVoltageClassParameter),
				ParametersValueDpiAdapter.TryParseData), dutyModeValue);
        }

        private Response<uint> ReadRatingCode()
		{
            byte portNumber = m_owner.Manager.Port.Number;
            bool isVirtual = m_owner.Manager.IsVirtualDevice;

			return m_comm.BasicSyncRead<uint>(
                FullRatingDataDpiReadAdapter.GetReadRatingCodeMessage(portNumber, isVirtual),
                FullRatingDataDpiReadAdapter.TryParseRatingCodeData);
		}

		public uint MessageRatio
		{
			get { return 2; }
		}

        /// <summary>
        /// A null callback is rejected before any read starts. The callback receives the caller's
        /// userToken, the task result and the same updater, and the token is disposed only after
        /// the callback returns.
        /// </summary>
        public async void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            if (callback.IsNull())
            {
                throw new ArgumentNullException("callback");
            }
            using (var token = new TaskToken())
            {
                var result = await LongTask.StartAction((t, u) => Read(t, u), token, updater)
                    .AsResult(false);

                callback(new Response<UpdatedDataSet>(userToken, result, updater, DateTime.UtcNow));
            }
        }

	}
}
