namespace SELDALOR.RunModeDownload
{
    /// <summary>
    /// Flags for upload or download started by entering the mode, and for an ZalveLia accept or
    /// cancel in progress.
    /// </summary>
    public interface IRmdOperationMonitor
    {
        bool IsExecuteUploadDownlodByEnterRmc { get; }

        void ResetIsExecuteUploadDownlodByEnterRmc();

        void Reset();

        bool IsExecutingZalveliaAcceptCancel { get; }
    }
}
