using LORLEVEX.Utilities.ComMfc;

namespace LORLEVEX.Utilities.DeviceLogix
{
    /// <summary>
    /// This is the data provider interface used by the Editor client.
    /// It allows the client to handle moving the Logix data and 
    /// opening the Edit view.
    /// </summary>
    public interface IDeviceLogixClientInfo
    {
        /// <summary>
        /// Sites the editor calls back into for capabilities and open-state events.
        /// </summary>
        IDlxIdfClientSite ClientSite { get; }

        IDlxProgressDlg ProgressDialog { get; }

        IExmCipComms CommAccess { get; }

        /// <summary>
        /// When false, the client is expected to refuse writes to the device.
        /// </summary>
        bool AllowWrites { get; }

        /// <summary>
        /// Records whether this client's editor is running; IsMyEditorLaunched reports it.
        /// </summary>
        void SetEditorLaunchedState(bool isEditorLaunched);
        bool IsMyEditorLaunched { get; }

        /// <summary>
        /// A read-only view, so the client cannot change the program bytes.
        /// </summary>
        ReadOnlyList<byte> UserProgram { get; }
    }
}
