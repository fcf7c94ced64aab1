/*
 * Declares the contracts for working with a device online: IOnlineSession exposes connection,
 * upload and command calls plus change events, and IPipeServer wraps a comm connection. The
 * state-machine interfaces let an IStateManager step through CommState values by running
 * ITransaction objects. Periodic work goes through ITaskScanner, which IOnlineSession can stop,
 * start and resume. PipeConstants and the enums supply the shared limits, timeouts, error codes
 * and result values.
 */
using System;
using NORSAREX.Device.Interfaces.CIPDef;
using LORLEVEX.Comm;
using LORLEVEX.Utilities.Message;

namespace NORSAREX.Device.Interfaces.Comm
{
    public interface IOnlineSession : IDisposable
    {
        int DeviceId { get; }
        bool IsOnline { get; }
        string OnlinePath { get; set; }

        bool IsDiscovering { get; }

        bool ValidateConnectedStatus();

        bool SetCIPPath();
        /// <summary>
        /// Optional parameter defaults are fixed into each caller at compile time, so changing the
        /// default of isDiscoverMode takes effect in a caller only once it is rebuilt.
        /// </summary>
        bool ConnectToDevice(string preferConnectionPath, bool isDiscoverMode = false);
        void DisconnectFromDevice(bool isDisconnectManually = false);
        void Close();
        /// <summary>
        /// This overload fills the given object and reports success as a bool, while the next one
        /// looks an object up by its key string and returns it. Because attributeIds is params,
        /// callers may pass no ids at all.
        /// </summary>
        bool UploadConfigObject(IConfigObject configObject, params int[] attributeIds);
        IConfigObject UploadConfigObject(string configObjectkey, params int[] attributeIds);
        void StopTaskScanner();
        void StartTaskScanner();
        void ResumeTaskScanner();

        /// <summary>
        /// The config-object events carry ConfigObjectChangedEventArgs, whose AttributeIds are the
        /// ids passed with the change; IsOnlineChanged carries the new state in
        /// IBoolEventArgs.Data.
        /// </summary>
        event EventHandler<ConfigObjectChangedEventArgs> SystemInfoFileChanged;
        event EventHandler<SystemStatusChangedEventArgs> SystemStatusChanged;
        event EventHandler<ConfigObjectChangedEventArgs> LightCurtainObjectChanged;
        event EventHandler<ConfigObjectChangedEventArgs>  ConfigurationFileChanged;
        event EventHandler<IBoolEventArgs> IsOnlineChanged;
        event EventHandler DeviceConnecting;
        event EventHandler ConnectionLost;
        event EventHandler<ConnectionPathChangedEventArgs> ConnectionPathChanged;
        event EventHandler<EventArgs> Reseted;
        event EventHandler<EventArgs> Confirmed;
        event EventHandler<EventArgs> StartConfirm;
        event EventHandler DisconnectedByManually;
        /// <summary>
        /// Takes the same arguments as the ConfigObjectChangedEventArgs constructor, so they can be
        /// handed on as they are.
        /// </summary>
        void OnConfigObjectUploaded(IConfigObject configObject, params int[] attributeIds);
        
        void OnConnectionLost();
        void ResetCommand(IConfigObject configObject);
        void ConfirmCommand(IConfigObject configObject);
        /// <summary>
        /// These commands return a bool and pass their result back through the out parameter;
        /// TeachInCommand addresses the object by class code and instance id instead of by an
        /// IConfigObject.
        /// </summary>
        bool TeachInCommand(ushort classCode, ushort instanceId, out int teachingResult);
        bool IlasCommand(IConfigObject configObject, out bool ilasState);
        bool BeamStatusCommand(IConfigObject configObject, out IConfigObject beamStatusData);
        bool UploadStatusCommand(IConfigObject lcObject);

        bool Upload(string preferConnectionPath, bool isDiscoverMode = false);
        void ReloadResponseTime(long interval);
        
    }

    public interface IPipeServer
    {
        void Start();
        void Shutdown();
        CommConnection CommDriver { get; }
        bool IsConnected { get; }
        ConnectionStatus ConnStatus { get; }

        event EventHandler<EventArgs> ConnectionClosed;
        void Disconnect();
        bool SetPathAndConnect(string cipPath);
        void UpdateLastSent();
    }

    /// <summary>
    /// Matches ICIPServiceCommand.ResponseCallback: the handler receives the command that was sent
    /// together with the response bytes.
    /// </summary>
    public delegate void ResponseCallback(ICIPServiceCommand cmd, byte[] data);

    public static class PipeConstants
    {
        public const uint CIPConnectionMaxPacketSize = 300; // 300 bytes
        public const uint CIPConnectionRpiDefaultValue = 7500;
        public const uint CIPConnectionTimeoutDefaultValue = 20000;

        public const uint CIPMsgRouterClass = 2;
        public const uint CIPMsgRouterInstance = 1;

        public const uint ConnUserToken = 0x00123123;
        public const uint ReplyUserToken = 0x00321321;

        public const int ServerSendMessageTimeout = 60 * 1000; // 60 seconds


        /// <summary>
        /// Unlike the int timeouts around it, this one is uint, so assigning it to an int needs an
        /// explicit cast.
        /// </summary>
        public const uint DefaultSendMessageTimeout = 15000u; // 15 seconds

        public const int ClientConnectToPipeTimeout = 120 * 1000; // 120 seconds
        public const int ServerWaitForReadyEvent = 10000; // 10 seconds

        public const byte UnspecifiedCommError = 0xFF;
        /// <summary>
        /// Because they are declared as long, these hold 4294967295, 4294967294 and 4294967293,
        /// which are positive values and not negative ones.
        /// </summary>
        public const long ErrNotConnected = 0xFFFFFFFF;
        public const long ErrCommNoResponse = 0xFFFFFFFE;
        public const long ErrUnspecifiedCommError = 0xFFFFFFFD;

        public const string PacketTraceAppKey = "PacketTrace";
        public const int MaxPacketTrace = 512;

        public const string ServerReady = "ServerReady";

        /// <summary>
        /// Fully qualified type names held as plain strings.
        /// </summary>
        public const string RsClassicBrowser = "LORLEVEX.Comm.RSLinx.RSLinxCommBrowser";
        public const string RsleBrowser = "LORLEVEX.Comm.RSLinxEnterprise.RSLECommBrowser";
        public const string TrxDebug = "TRX_DEBUG";
        public const string PipeDebug = "PIPE_DEBUG";
        public const string TracePackets = "TRACE_PACKETS";
    }

    /// <summary>
    /// Pipe Result
    /// </summary>
    public enum PipeResult : uint
    {
        /// <summary>
        /// The enum is backed by uint because 0x80040005 is above int.MaxValue.
        /// </summary>
        Success = 0x00000000,
        Fail = 0x80040005
    }

    public enum PipeError : uint
    {
        NoError = 0x00000000,
        PipeBroken = 0x00000001,
        ClientTimeout = 0x00000002,
        PipeExists = 0x00000003
    }

    public enum OnlineAction
    {
        Download,
        Upload,
        TeachIn
    }

    public enum OnlineResult
    {
        /// <summary>
        /// Success is the first member and so has the value 0, which is also the default of an
        /// unassigned OnlineResult.
        /// </summary>
        Success,

        InvalidIdentityObject,

        NotLightCurtainDevice,

        BareOIDDevice,

        IncompatibleFWRevision,

        IdentityUploadFailed,

        BootloaderRunning,

        ProductCodeMismatched,
    }

    public enum UserAction
    {
        GoToIdle,
        Connect,
        Disconnect,
    }

    public enum StateMachineVerbs
    {
        Run,
        Skip,
        Stop,
        Restart,
    }

    public interface IState
    {
        /// <summary>
        /// A state names both the state that follows it and the transaction to run.
        /// </summary>
        IState NextState { get; }
        ITransaction NextTransaction { get; }
    }

    #region State Machine

    public interface IScannableTask
    {
        void Execute();
        string FriendlyName { get; }
    }

    public interface ITransaction
    {
        void Initialize();

        /// <summary>
        /// Check Preconditions.
        /// </summary>
        /// <returns>True if there is no need to take corrective action, false otherwise</returns>
        bool CheckPreconditions();

        void TakeCorrectiveAction();

        void Execute();

        /// <summary>
        /// Check postconditions
        /// </summary>
        /// <returns>True if postcondition check passed, false otherwise</returns>
        bool CheckPostconditions();

        void HandleFailureStates();

        /// <summary>
        /// Returns another ITransaction, so transactions can be chained one after another.
        /// </summary>
        ITransaction Next();
    }

    public interface ITransactionManager
    {
        void Run(ITransaction trx);
    }

    public interface IStateManager
    {
        bool IsInIdleState { get; }

        bool IsUserActionSuccess { get; set; }

        /// <summary>
        /// Holds one of the CommState values, Idle through ActionComplete.
        /// </summary>
        CommState CurrentState { get; }

        StateMachineVerbs CurrentOperation { get; set; }

        ITransaction NextTransaction { get; }

        IOnlineSession Session { get; }

        /// <summary>
        /// Go to next state.
        /// </summary>
        /// <returns>
        /// True if successfully moved to next state,
        /// False if reaches the final end state
        /// </returns>
        bool GoToNextState();

        void GoToIdle();

        void Reset();

        bool ConnectToDevice();

    }

    public interface ITaskScanner : IDisposable
    {
        /// <summary>
        /// Each task is added with its own interval, given as a long; a task that also implements
        /// IScannableTaskWithTimes carries a TimesLeft counter as well.
        /// </summary>
        void AddTask(long timerInterval, IScannableTask task);
        void RemoveTask(IScannableTask task);
        void Start();
        void Stop();
        void Resume();
    }

    public interface IScannableTaskWithTimes
    {
        int TimesLeft { get; set; }
    }

    #endregion
}
