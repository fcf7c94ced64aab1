/*
 * Collects trend samples from several providers and turns them into time-aligned batches that a
 * caller polls. Providers push each parameter's latest value into pendingReads through the
 * UdpateReads callback. A background thread copies every pending value into reads once per sample
 * interval, giving them one shared timestamp. GetTrendValues drains reads, first running trigger
 * evaluation, presampling and overflow checks on them. UpdateTrendConfiguration must run before
 * StartTrendDataCollection, which creates the shared lists, and StartTrendDataCollection must run
 * before GetTrendValues. When both lists are locked, pendingReads is always taken before reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using LORLEVEX.Utilities;
using Trending.Common;
using Trending.Common.Nodes;
using Trending.Common.Triggers;
using Trending.Dto;
using Trending.Micro800;
using Trending.Lanretec.Extensions;

namespace Trending.Controller
{
    public class TrendController : IDisposable
    {
        /// <summary>
        /// Used as the sample-count bound when the capture is not by time. MaxCaptureTimeInSeconds
        /// (2592000 s, which is 30 days) is the time bound when capturing by time.
        /// </summary>
        private const int MaxCaptureSize = 20000000;
        private const int MaxCaptureTimeInSeconds = 2592000;
        private IEnumerable<ITrendProvider> trendProviders;
        private readonly INodeProvider<ITrendDeviceNode> nodeProvider;
        private IEnumerable<ITrendDeviceNode> devices;
        /// <summary>
        /// Latest value for each parameter Guid seen since the capture started. It also serves as
        /// the lock shared by the timestamp thread and the polling path.
        /// </summary>
        private Dictionary<Guid, ParameterData> pendingReads;
        private Thread timeStampThread;
        private TraceDefinition triggerParameter;
        /// <summary>
        /// Counted in ParameterData entries, not ticks, because it is multiplied by the number of
        /// traces.
        /// </summary>
        private int preSamplingSize;
        private DateTime nextTimeStamp;
        private TimeSpan readInterval;
        /// <summary>
        /// Stamped entries waiting for the next poll. The list is emptied after each poll in
        /// Triggered or Overflowed state.
        /// </summary>
        internal List<ParameterData> reads;
        private List<ParameterData> presampledReads;
        private TrendStatus status;
        private ITrigger trigger;
        /// <summary>
        /// Counts distinct timestamps (ticks) delivered so far, not individual entries, and is
        /// compared against the capture size.
        /// </summary>
        private long readsCount;
        private bool allowOverflow;
        private readonly ITriggerFactory triggerFactory;
        private CaptureSizeConfiguration currentCaptureSize = new CaptureSizeConfiguration();
        private TrendConfiguration currentConfiguration;
        private DateTime startTime = DateTime.MinValue;
        /// <summary>
        /// Stays MaxValue until a trigger fires and sets it from the first retained read plus the
        /// configured capture time.
        /// </summary>
        private DateTime captureEndDate = DateTime.MaxValue;
        /// <summary>
        /// Lets several entries sharing one tick be counted and overflow-checked only once.
        /// </summary>
        private DateTime lastKnownTimeStamp = DateTime.MinValue;
        public DateTime EstimatedEndDate { get; private set; } = DateTime.MaxValue;
        public event PendingReadsHandler PendingReadsHandler;
        public event TriggerParameterUpdatedHandler TriggerParameterUpdatedHandler;

        /// <summary>
        /// A missing trigger factory falls back to a new TriggerFactory. Devices are read once here
        /// and refreshed only by the methods that call GetNodes again.
        /// </summary>
        public TrendController(IEnumerable<ITrendProvider> trendProviders, INodeProvider<ITrendDeviceNode> trendDriveNodeProvider, ITriggerFactory triggerFactory = null)
        {
            if (triggerFactory == null)
                this.triggerFactory = new TriggerFactory();
            else
                this.triggerFactory = triggerFactory;

            GuardHelper.ThrowIfNull(trendProviders, nameof(trendProviders));
            GuardHelper.ThrowIfNull(trendDriveNodeProvider, nameof(trendDriveNodeProvider));
            // These delegates are handed to every provider so that providers push values and
            // trigger-parameter changes back into this controller.
            PendingReadsHandler = UdpateReads;
            TriggerParameterUpdatedHandler = UpdateTriggerParameter;
            this.trendProviders = trendProviders;
            trendProviders?.ForEach(x => x.UpdatePendingReads = PendingReadsHandler);
            trendProviders?.ForEach(x => x.UpdateTriggerParameter = TriggerParameterUpdatedHandler);
            nodeProvider = trendDriveNodeProvider;
            devices = nodeProvider.GetNodes();
            status = TrendStatus.NotStarted;
        }

        /// <summary>
        /// An existing entry keeps its object and only its value changes. Entries are never removed
        /// except for the trigger parameter's, so a parameter that stops reporting repeats its last
        /// value at every tick.
        /// </summary>
        public void UdpateReads(Guid parameterGuid, double? value)
        {
            lock (pendingReads)
            {
                if (pendingReads.Keys.Contains(parameterGuid))
                {
                    pendingReads[parameterGuid].Value = value;
                }
                else
                {
                    pendingReads.Add(parameterGuid, new ParameterData { Guid = parameterGuid, Value = value });
                }
            }
        }

        /// <summary>
        /// Setting a trigger parameter adds one extra trace to the presampling calculation, so the
        /// size is recomputed straight away.
        /// </summary>
        public void UpdateTriggerParameter(TraceDefinition parameter)
        {
            triggerParameter = parameter;
            UpdatePresamplingSize(currentConfiguration);
        }

        /// <summary>
        /// Stops providers and aborts any previous timestamp thread before the lists are replaced.
        /// Each provider receives only the devices whose NodeType it lists as supported.
        /// </summary>
        public void StartTrendDataCollection()
        {
            trendProviders?.ForEach(x => x?.StopTrendDataCollection());
            timeStampThread?.Abort();
            trigger = triggerFactory.Create(currentConfiguration.Trigger);
            status = TrendStatus.Running;
            readsCount = 0;
            reads = new List<ParameterData>();
            presampledReads = new List<ParameterData>();
            pendingReads = new Dictionary<Guid, ParameterData>();
            trendProviders?.ForEach(trendProvider => trendProvider.StartTrendDataCollection(devices.Where(x => trendProvider.SupportedNodeTypes.Contains(x.NodeType)), currentConfiguration));

            startTime = DateTime.Now;
            // The loop adds one interval before sleeping, so the first tick falls one interval
            // after this moment.
            nextTimeStamp = DateTime.Now;
            timeStampThread = new Thread(UnifyTimeStamps);
            timeStampThread.Start();
        }

        /// <summary>
        /// Guid.Parse throws on a malformed string. The first provider returning a non-empty name
        /// wins, and null is returned when none does.
        /// </summary>
        public string GetTraceNameByGuid(string guid) =>
            trendProviders.Select(x => x.GetUpdatedTraceNameByGuid(Guid.Parse(guid))).FirstOrDefault(x => !string.IsNullOrEmpty(x));

        /// <summary>
        /// Routes the event to the first provider whose supported node types include the device's
        /// type.
        /// </summary>
        public void DeviceDisconnected(string deviceNodeId)
        {
            var device = GetDeviceById(deviceNodeId);
            var trendProvider = GetTrendProviderByNodeType(device.NodeType);
            trendProvider?.OnConnectionLost(device, currentConfiguration);
        }

        public CurrentTrendOutput GetTrendValues()
        {
            var readData = GetLastReads().ToList();
            return new CurrentTrendOutput
            {
                Reads = readData,
                Status = status,
                CaptureEndTime = EstimatedEndDate
            };
        }

        /// <summary>
        /// The result is the smaller of a size-based and a time-based presample count. For example,
        /// 3 parameters plus a trigger parameter gives 4 traces. Size 1000 at 10% gives 4*100=400
        /// entries. Time 60 s at a 500 ms rate gives floor(120)+1=121, then 10% of that is 12.1,
        /// which rounds up to 13, and 4*13=52. So preSamplingSize becomes 52.
        /// </summary>
        private void UpdatePresamplingSize(TrendConfiguration configuration)
        {
            var numberOfTraces = triggerParameter == null ? configuration.SelectedParameters.Count() : configuration.SelectedParameters.Count() + 1;
            var presamplesBySize = numberOfTraces * Math.Ceiling(currentCaptureSize.Size * ((double)configuration.PreSamplingPercentage / 100));
            var presamplesByTime = numberOfTraces * Math.Ceiling((1 + Math.Floor((currentCaptureSize.TimeInSeconds / ((double)configuration.SampleRate.ToMiliseconds() / 1000)))) * ((double)configuration.PreSamplingPercentage / 100));

            if (presamplesBySize < presamplesByTime)
                preSamplingSize = (int)presamplesBySize;
            else
                preSamplingSize = (int)presamplesByTime;
        }

        private SavedConfiguration ParseTrendConfiguration(string configuration)
        {
            var deserializeObject = JsonConvert.DeserializeObject<SavedConfiguration>(configuration);
            return deserializeObject;
        }

        public void UpdateConnectionStatuses(TrendConfiguration configuration)
        {
            if (configuration.SelectedParameters == null)
                return;

            // Maps each distinct device id to its node status, or "Offline" when no device
            // matches. With no devices at all, the map is empty and every trace becomes Offline.
            // SingleOrDefault throws if two devices share an identifier.
            var connectionStatuses = devices.Any()
                ? configuration.SelectedParameters.Select(x => x.DeviceIdentifier).Distinct().ToDictionary(k => k, v => devices.SingleOrDefault(d => d.DeviceIdentifier == v)?.GetNodeConnectionStatus() ?? "Offline")
                : new Dictionary<Guid, string>();

            foreach (var trace in configuration.SelectedParameters)
            {
                trace.ConnectionStatus = connectionStatuses.ContainsKey(trace.DeviceIdentifier) ? connectionStatuses[trace.DeviceIdentifier] : "Offline";

                // Micro800 devices also need the parameter to exist in their hierarchy. Otherwise
                // the trace is shown Offline even when the device is connected.
                if (devices.SingleOrDefault(x => x.DeviceIdentifier == trace.DeviceIdentifier) is Micro800Device micro800Device && !Micro800Helper.ParameterExists(trace.ParameterId, micro800Device.GetHierarchyElements()))
                {
                    trace.ConnectionStatus = "Offline";
                }
            }
        }

        /// <summary>
        /// Returns the maximum number of points to expect, or null when there is no fixed maximum.
        /// The end-date cap from a previous trigger is cleared unless capturing by samples.
        /// </summary>
        public long? UpdateTrendConfiguration(TrendConfiguration configuration)
        {
            currentConfiguration = configuration;
            if (currentConfiguration.CaptureSizeType != CaptureSizeType.Samples)
            {
                captureEndDate = DateTime.MaxValue;
            }
            readInterval = TimeSpan.FromMilliseconds(currentConfiguration.SampleRate.ToMiliseconds());
            // Overflow past the capture size is honoured only for manual triggers. All other
            // trigger types stop at the limit.
            allowOverflow = currentConfiguration.Trigger.TriggerType == TriggerType.Manual ? currentConfiguration.Trigger.AllowOverflow : false;

            // Only the configured dimension comes from the configuration. The other is set to its
            // constant maximum so that the smaller of the two limits, as used in presampling and
            // end-date estimates, is the configured one.
            if (currentConfiguration.CaptureSizeType == CaptureSizeType.Time)
            {
                currentCaptureSize.TimeInSeconds = MaxCaptureTimeInSeconds;
                currentCaptureSize.Size = currentConfiguration.CaptureSize.Size;
            }
            else
            {
                currentCaptureSize.Size = MaxCaptureSize;
                currentCaptureSize.TimeInSeconds = currentConfiguration.CaptureSize.TimeInSeconds;
            }

            UpdatePresamplingSize(currentConfiguration);
            trendProviders.ForEach(trendProvider => trendProvider?.UpdateTrendConfiguration(devices.Where(device => trendProvider.SupportedNodeTypes.Contains(device.NodeType)), currentConfiguration));

            return CalculateMaxPointsSize();
        }

        /// <summary>
        /// Only manual triggers with overflow allowed get a bound; every other case returns null.
        /// </summary>
        private long? CalculateMaxPointsSize()
        {
            if (currentConfiguration.Trigger.TriggerType != TriggerType.Manual)
            {
                return null;
            }

            if (!currentConfiguration.Trigger.AllowOverflow)
            {
                return null;
            }

            // For example, 60 s at a 500 ms sample rate gives 60000/500=120 samples. With a
            // configured size of 1000 the lower value is 120, and 3 selected parameters give 360
            // points.
            var captureSizeByTime = currentConfiguration.CaptureSize.TimeInSeconds * 1000 / currentConfiguration.SampleRate.ToMiliseconds();

            long GetTheLowerValue()
            {
                if (captureSizeByTime < currentConfiguration.CaptureSize.Size)
                {
                    return captureSizeByTime;
                }
                return currentConfiguration.CaptureSize.Size;
            }

            return GetTheLowerValue() * currentConfiguration.SelectedParameters.Count();
        }

        /// <summary>
        /// Resets status to NotStarted but leaves the collected lists in place.
        /// </summary>
        public void StopTrendDataCollection()
        {
            trendProviders.ForEach(x => x?.StopTrendDataCollection());
            timeStampThread?.Abort();
            status = TrendStatus.NotStarted;
        }

        public void DeviceReconnected(string deviceNodeId)
        {
            // Reloads nodes first so that a device which appeared or changed while offline can be
            // found.
            devices = nodeProvider.GetNodes();
            var device = GetDeviceById(deviceNodeId);
            var trendProvider = GetTrendProviderByNodeType(device.NodeType);
            trendProvider?.OnConnectionEstablished(device, currentConfiguration);
        }

        /// <summary>
        /// Yields null for a string that is not a Guid or an identifier with no matching device.
        /// </summary>
        private ITrendDeviceNode GetDeviceById(string deviceNodeId) => Guid.TryParse(deviceNodeId, out var deviceIdentifier)
            ? devices.Where(d => d.DeviceIdentifier == deviceIdentifier).FirstOrDefault()
            : null;

        /// <summary>
        /// Running, Triggered and Overflowed all count as running.
        /// </summary>
        public bool IsTrendRunning() => status != TrendStatus.NotStarted;

        private ITrendProvider GetTrendProviderByNodeType(Type nodeType) => trendProviders.FirstOrDefault(x => x.SupportedNodeTypes.Contains(nodeType));

        public IEnumerable<DeviceSelectionItem> GetTraceSelectionItems()
        {
            devices = nodeProvider.GetNodes();
            return devices.Select(x => x.GetHierarchyElements());
        }

        /// <summary>
        /// Runs for the life of a capture and never exits on its own; a restart,
        /// StopTrendDataCollection or Dispose ends it, by aborting the thread. Each pass stamps
        /// every pending value with one shared time, so all parameters of a tick carry an
        /// identical ReadTime.
        /// </summary>
        private void UnifyTimeStamps()
        {
            while (true)
            {
                // Each target is advanced from the previous target rather than from now, so delays
                // do not accumulate. When the thread is behind, it skips the sleep and catches up
                // with back-to-back ticks.
                nextTimeStamp = nextTimeStamp.AddMilliseconds(readInterval.TotalMilliseconds);
                var millisecondsRemaining = nextTimeStamp - DateTime.Now;
                if (millisecondsRemaining > TimeSpan.Zero)
                {
                    Thread.Sleep(millisecondsRemaining);
                }

                // Locking pendingReads and then reads follows the same order as GetLastReads, so
                // the two paths cannot wait on each other in reverse.
                lock (pendingReads)
                {
                    foreach (var parameter in pendingReads.Values)
                    {
                        parameter.ReadTime = nextTimeStamp;
                    }

                    lock (reads)
                    {
                        // Copies are stored so that later value updates to the pending entries do
                        // not change readings already recorded.
                        reads.AddRange(pendingReads.Values.Select(read => new ParameterData { Guid = read.Guid, IsOverflowed = read.IsOverflowed, ReadTime = read.ReadTime, Value = read.Value }));
                    }
                }
            }
        }

        public IEnumerable<TraceDefinition> GetTraceDenifitions(SelectedParameter[] parameters)
        {
            devices = nodeProvider.GetNodes();
            // Matches devices by display name, and First throws when a selected parameter names no
            // known device.
            return parameters.Select(p => devices.First(d => d.DeviceName == p.Device).GetTraceDefinition(p));
        }

        private void PostTriggerCleanup() // removes the Data from triggerParameter and passes to the inherited classes to clean the required info
        {
            lock (pendingReads)
            {
                if (triggerParameter != null)
                    pendingReads.Remove(triggerParameter.Guid);
                lock (reads)
                {
                    // With no trigger parameter, no entry matches, so nothing is removed. Provider
                    // cleanup then runs while pendingReads is still locked.
                    reads.RemoveAll(x => x.Guid == triggerParameter?.Guid);
                }

                trendProviders?.ForEach(x => x.PostTriggerCleanup());
            }
        }

        /// <summary>
        /// The end is the earlier of the size-based and time-based limits. For example, a size of
        /// 1000 at 500 ms gives start+500 s, and a time of 60 s gives start+60 s, so start+60 s is
        /// returned. A null start returns the current time.
        /// </summary>
        private DateTime EstimateCaptureEndDate(DateTime? startTime)
        {
            if (startTime != null)
            {
                DateTime? captureSizeBasedEndTime = startTime?.AddMilliseconds(currentCaptureSize.Size * readInterval.TotalMilliseconds);
                DateTime? captureTimeBasedEndTime = startTime?.AddSeconds(currentCaptureSize.TimeInSeconds);
                var estimatedEndTime = captureSizeBasedEndTime < captureTimeBasedEndTime ? captureSizeBasedEndTime : captureTimeBasedEndTime;
                return (DateTime)estimatedEndTime;
            }
            return DateTime.Now;
        }

        /// <summary>
        /// With presampling, every read up to the last entry stamped with the cutoff time moves to
        /// the presample buffer, which keeps only its newest preSamplingSize entries. For example,
        /// 40 buffered plus 30 moved with a limit of 52 drops the 18 oldest. Without presampling,
        /// older reads are simply discarded.
        /// </summary>
        private void PreSampleDataPoints(ParameterData cutoffPoint)
        {
            if (cutoffPoint != null)
            {
                lock (reads)
                {
                    if (preSamplingSize > 0)
                    {
                        // If no entry has the cutoff time, the index is -1 and the range is empty,
                        // so nothing moves.
                        var cutoffIndex = reads.FindLastIndex(read => read.ReadTime == cutoffPoint.ReadTime);
                        presampledReads.AddRange(reads.GetRange(0, cutoffIndex + 1));

                        if (presampledReads.Count > preSamplingSize)
                        {
                            presampledReads.RemoveRange(0, presampledReads.Count - preSamplingSize);
                        }

                        reads.RemoveRange(0, cutoffIndex + 1);
                    }
                    else
                    {
                        reads.RemoveAll(read => read.ReadTime < cutoffPoint.ReadTime);
                    }
                }
            }
        }

        private void UpdateTriggerStatus()
        {
            if (status == TrendStatus.Running)
            {
                // Only reads gathered since the previous poll are evaluated, because the list is
                // cleared after each delivery.
                var triggerResult = trigger.IsTriggered(reads);

                PreSampleDataPoints(triggerResult.DataCutoffPoint);

                if (triggerResult.IsTriggered)
                {
                    status = TrendStatus.Triggered;
                    // Presampled history is placed ahead of the new reads so that the output
                    // begins before the trigger point.
                    reads.InsertRange(0, presampledReads);

                    if (triggerResult.DataCutoffPoint != null)
                    {
                        // The trigger parameter's own entries are removed by the cleanup below. So
                        // when the cutoff came from it, the mark goes on another parameter's entry
                        // with the same timestamp.
                        if (triggerResult.DataCutoffPoint.Guid == triggerParameter?.Guid)
                            reads.First(read => read.ReadTime == triggerResult.DataCutoffPoint.ReadTime && read.Guid != triggerResult.DataCutoffPoint.Guid).IsTriggerPoint = true;
                        else
                            triggerResult.DataCutoffPoint.IsTriggerPoint = true;
                    }

                    PostTriggerCleanup();

                    // A manual capture is measured from the collection start. Other triggers are
                    // measured from the first retained read, or from the cutoff when none remain.
                    if (trigger.Type == TriggerType.Manual)
                    {
                        EstimatedEndDate = EstimateCaptureEndDate(startTime);
                    }
                    else
                    {
                        EstimatedEndDate = reads.Any() ? EstimateCaptureEndDate(reads.First().ReadTime) : EstimateCaptureEndDate(triggerResult.DataCutoffPoint.ReadTime);
                    }

                    // used to cap the the capture if capturing by time and not overflowing
                    captureEndDate = reads.Any() ? reads.First().ReadTime.AddSeconds(currentConfiguration.CaptureSize.TimeInSeconds) : triggerResult.DataCutoffPoint.ReadTime.AddSeconds(currentConfiguration.CaptureSize.TimeInSeconds);
                }
            }
        }

        /// <summary>
        /// Once Overflowed, every later tick stays overflowed. Otherwise a tick overflows when the
        /// delivered tick count reaches the size limit or its time passes captureEndDate.
        /// </summary>
        private bool CheckOverflow(ParameterData read)
        {
            var isOverflowed = false;

            if (status == TrendStatus.Overflowed)
            {
                isOverflowed = true;
            }
            else if (readsCount >= currentCaptureSize.Size)
            {
                status = TrendStatus.Overflowed;
                isOverflowed = true;
            }
            else if (read.ReadTime > captureEndDate)
            {
                status = TrendStatus.Overflowed;
                isOverflowed = true;
            }

            return isOverflowed;
        }

        private IList<ParameterData> GetLastReads()
        {
            if (reads == null)
            {
                throw new TrendException("StartTrendDataCollection method should be executed before reading trend values.");
            }

            var outputRead = new List<ParameterData>();
            // Both locks are held so that the timestamp thread cannot add entries between trigger
            // evaluation, delivery and the clear.
            lock (pendingReads)
            lock (reads)
            {
                UpdateTriggerStatus();

                if (status == TrendStatus.Triggered || status == TrendStatus.Overflowed)
                {
                    var isOverflowed = false;
                    foreach (var read in reads)
                    {
                        if (read.ReadTime != lastKnownTimeStamp)
                        {
                            isOverflowed = CheckOverflow(read);
                            lastKnownTimeStamp = read.ReadTime;
                            readsCount++;
                        }

                        // Without overflow allowed, the first overflowed entry ends delivery and
                        // sets NotStarted. The next poll then stops collection through the branch
                        // below.
                        if (!isOverflowed || allowOverflow)
                        {
                            read.IsOverflowed = isOverflowed;
                            outputRead?.Add(read);
                        }
                        else
                        {
                            status = TrendStatus.NotStarted;
                            break;
                        }
                    }

                    // Anything left after a break is discarded along with the delivered entries.
                    reads?.Clear();
                }
                else if (status == TrendStatus.NotStarted)
                {
                    StopTrendDataCollection();
                }
            }
            return outputRead;
        }

        #region IDisposable constructs

        private bool disposed;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only once. Providers are stopped and the timestamp thread is aborted before the
        /// providers are disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                trendProviders.ForEach(x => x?.StopTrendDataCollection());
                timeStampThread?.Abort();
                trendProviders.ForEach(x => x?.Dispose());
            }
            disposed = true;
        }
        #endregion
    }
}
