/*
 * Uploads Modbus configuration piece by piece for the requested record types, under a task token.
 */
namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
    using Core;
    using Utilities;
    using Model.DPI.Config;

    public interface ICommModbusUploadAdapter
    {
        void UploadPiecemeal(
            TaskToken token,
            RecordTypes recordType);
    }
}
