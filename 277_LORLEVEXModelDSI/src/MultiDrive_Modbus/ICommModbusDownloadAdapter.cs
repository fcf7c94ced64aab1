/*
 * Downloads MultiDrive Modbus configuration under a task token, and can return the data to
 * download grouped by a byte key.
 */
namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
    using System.Collections.Generic;

    using Model.DPI.Config;
    using Utilities;

    public interface ICommModbusDownloadAdapter
    {
        void PerformDownload(
            TaskToken token);

        /// <summary>
        /// The flag chooses whether default data is put into the returned pieces.
        /// </summary>
        IDictionary<byte, IList<DpiConfigDataPieceDownload>>
            GetDownloadData(
                bool includeDefaultData);
    }
}
