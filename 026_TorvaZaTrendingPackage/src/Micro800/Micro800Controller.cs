/*
 * Exposes the variables of a project's first configuration resource to the trending layer and
 * streams their live values. GetControllerHierarchyElements builds a tree with one global group
 * plus one group per POU, keeping only supported non-complex types. It also records each kept
 * variable in VariablesInformation under a ushort id generated from its full name. StartMonitoring
 * maps trace ids back to those records and stamps each with the trace Guid. On the dispatcher it
 * then replaces any running session with a new one. Subscription changes become doubles passed
 * with that Guid to every VariableUpdate handler, and StopMonitoring ends one subscription or the
 * whole session.
 */
namespace TorvaZa.TrendingPackage.Micro800
{
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.DeviceManagement;
    using ZalveLia.Acf.Fieldbus.Monitor;
    using LORLEVEX.Utilities;
    using TorvaZa.TrendingPackage.Extensions;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Threading;
    using Trending.Common;
    using Trending.Dto;
    using Trending.Micro800;
    using PropertyChangedEventHandler = System.ComponentModel.PropertyChangedEventHandler;

    /// <summary>
    /// Links three things: the generated Id that traces carry, the FullName that subscriptions are
    /// matched on, and the Guid handed to VariableUpdate handlers.
    /// </summary>
    public class VariableInfo
    {
        public ushort Id { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        /// <summary>
        /// Empty until StartMonitoring copies it from the trace whose ParameterId equals Id.
        /// </summary>
        public Guid Guid { get; set; }
        public bool IsBool { get; set; }
    }

    public class Micro800Controller : IMicro800Controller
    {
        private readonly IAcfCamProject camProject;
        private IAcfMonitoringSession monitoringSession;
        private const string PhysicalValueType = "PhysicalValue";
        /// <summary>
        /// Compared with the PropertyChanged property name; only changes of this property produce a
        /// value.
        /// </summary>
        private const string LogicalValueType = "LogicalValue";
        private Guid deviceIdentifier;
        private string deviceName;
        /// <summary>
        /// Backing list for VariableUpdate; a handler added twice is called twice for each value.
        /// </summary>
        private List<PendingReadsHandler> readHandlers = new List<PendingReadsHandler>();
        private IDispatcherWrapper dispatcher;

        public Micro800Controller(
            IAcfCamProject project,
            IDispatcherWrapper dispatcher = null)
        {
            Guard.ArgumentNotNull(project, "project");

            this.camProject = project;
            // Null when the project has no configuration or the first configuration has no
            // resource.
            var deviceResource = GetResource(this.camProject);

            if (deviceResource == null)
            {
                throw new ArgumentException("The provided IAcfCamProject doesn't contain IAcfConfiguration or IAcfResource.");
            }

            this.deviceIdentifier = deviceResource.GetMicroDeviceId();
            this.deviceName = deviceResource?.Name ?? string.Empty;
            // Without an injected dispatcher the WPF application dispatcher is used, so
            // Application.Current must exist at construction.
            this.dispatcher = dispatcher ?? new DispatcherWrapper(Application.Current.Dispatcher);
        }

        public bool IsReadingData
        {
            get
            {
                // True only while a session exists and reports itself active; StopMonitoring
                // without a trace clears the session.
                return monitoringSession != null && monitoringSession.IsActive;
            }
        }

        /// <summary>
        /// Appended to only by CreateParameterSelectionItems, which skips entries whose Id is
        /// already present, so it keeps the first variable seen for each generated id.
        /// </summary>
        public List<VariableInfo> VariablesInformation { get; private set; } = new List<VariableInfo>();

        /// <summary>
        /// Built fresh on every access. Limits are held as double, so 64-bit bounds are rounded:
        /// Int64.MaxValue becomes about 9.223372036854776E18, and the ULInt and LWord maximum
        /// becomes 2^64.
        /// </summary>
        internal static Dictionary<AcfStandardDataType, StandardDataTypeMinMax> SupportedDataTypes
        {
            get
            {
                return new Dictionary<AcfStandardDataType, StandardDataTypeMinMax>
                {
                    { AcfStandardDataType.Bool, new StandardDataTypeMinMax { Min = 0, Max = 1 } },
                    { AcfStandardDataType.Byte, new StandardDataTypeMinMax { Min = 0, Max = 255 } },
                    { AcfStandardDataType.Dint, new StandardDataTypeMinMax { Min = Int32.MinValue, Max = Int32.MaxValue } },
                    { AcfStandardDataType.DWord, new StandardDataTypeMinMax { Min = 0, Max = 4294967295 } },
                    { AcfStandardDataType.Int, new StandardDataTypeMinMax { Min = -32768, Max = 32767 } },
                    { AcfStandardDataType.Lint, new StandardDataTypeMinMax { Min = Int64.MinValue, Max = Int64.MaxValue } },
                    { AcfStandardDataType.LReal, new StandardDataTypeMinMax { Min = Double.MinValue, Max = Double.MaxValue } },
                    { AcfStandardDataType.LWord, new StandardDataTypeMinMax { Min = 0, Max = 18446744073709551615 } },
                    { AcfStandardDataType.Real, new StandardDataTypeMinMax { Min = Single.MinValue, Max = Single.MaxValue } },
                    { AcfStandardDataType.SInt, new StandardDataTypeMinMax { Min = -128, Max = 127 } },
                    { AcfStandardDataType.UDInt, new StandardDataTypeMinMax { Min = 0, Max = 4294967295 } },
                    { AcfStandardDataType.UInt, new StandardDataTypeMinMax { Min = 0, Max = 65535 } },
                    { AcfStandardDataType.ULInt, new StandardDataTypeMinMax { Min = 0, Max = 18446744073709551615 } },
                    { AcfStandardDataType.USInt, new StandardDataTypeMinMax { Min = 0, Max = 255 } },
                    { AcfStandardDataType.Word, new StandardDataTypeMinMax { Min = 0, Max = 65535 } }
                };
            }
        }

        /// <summary>
        /// Yields every enum value that is not a key of SupportedDataTypes; each check rebuilds
        /// that dictionary.
        /// </summary>
        internal static IEnumerable<AcfStandardDataType> UnsupportedDataTypes
        {
            get
            {
                foreach (var type in Enum.GetValues(typeof(AcfStandardDataType)))
                {
                    if (SupportedDataTypes.All(t => t.Key != (AcfStandardDataType)type))
                    {
                        yield return (AcfStandardDataType)type;
                    }
                }
            }
        }

        /// <summary>
        /// Handlers are kept in readHandlers and invoked in list order from
        /// AcfMonitoringSubscription_PropertyChanged; remove drops only the first matching
        /// delegate.
        /// </summary>
        public event PendingReadsHandler VariableUpdate
        {
            add
            {
                this.readHandlers.Add(value);
            }

            remove
            {
                this.readHandlers.Remove(value);
            }
        }

        /// <summary>
        /// Reports Connected for every online status other than OnlineStatusOffline, and Offline
        /// when there is no session manager.
        /// </summary>
        public string GetStatus()
        {
            if (this.camProject.OnlineSessionManager != null && this.camProject.OnlineSessionManager.GetOnlineSessionStatus() != AcfOnlineStatus.OnlineStatusOffline)
            {
                return "Connected";
            }

            return "Offline";
        }

        public Guid GetDeviceId()
        {
            return this.deviceIdentifier;
        }

        public string GetDeviceName()
        {
            return this.deviceName;
        }

        public string GetPath()
        {
            return "N/A";
        }

        /// <summary>
        /// Looks up the resource again on each call. Besides returning the tree it fills
        /// VariablesInformation, which StartMonitoring and the value handler rely on.
        /// </summary>
        public DeviceSelectionItem GetControllerHierarchyElements()
        {
            var resource = GetResource(this.camProject);
            var children = new List<GroupSelectionItem>();
            children.Add(this.CreateGlobalVariablesGroup(resource));
            children.AddRange(this.CreateProgramVariablesGroups(resource));

            DeviceSelectionItem hierarchy = new DeviceSelectionItem(DeviceType.Micro800, true);
            hierarchy.Name = resource.Name;
            hierarchy.DeviceIdentifier = this.GetDeviceId();
            hierarchy.Children = children;

            return hierarchy;
        }

        /// <summary>
        /// Searches global variables and every POU's local variables by exact full name, and
        /// SingleOrDefault throws if two of them share that name. An empty name, an unknown name or
        /// an unsupported data type all return a fresh VariableDefinition with Min and Max left
        /// unset.
        /// </summary>
        public VariableDefinition GetVariableDefinition(string fullName)
        {
            if (string.IsNullOrWhiteSpace(fullName))
            {
                return new VariableDefinition();
            }

            var resource = GetResource(this.camProject);
            var globalVariables = resource.GetCollectionsItems<IAcfVariable>();
            var locallyDefinedVariables = new List<IAcfVariable>();

            foreach (var pou in resource.GetCollectionsItems<IAcfPou>())
            {
                locallyDefinedVariables.AddRange(pou.GetCollectionsItems<IAcfVariable>());
            }

            var variable = globalVariables.Concat(locallyDefinedVariables).SingleOrDefault(v => v.FullName == fullName);
            var minMax = new VariableDefinition();

            if (variable != null && Micro800Controller.SupportedDataTypes.TryGetValue(variable.DataType.StandardDataType, out StandardDataTypeMinMax result))
            {
                minMax.Min = result.Min;
                minMax.Max = result.Max;
            }

            return minMax;
        }

        /// <summary>
        /// Does nothing unless the online session is active. The Guid stamping runs synchronously,
        /// and Single throws there if a trace's ParameterId is not in VariablesInformation. The
        /// session work is queued on the dispatcher, and the caller returns before it runs.
        /// </summary>
        public void StartMonitoring(IEnumerable<TraceDefinition> variables, long sampleRate)
        {
            if (this.camProject.OnlineSessionManager.Status == AcfOnlineStatus.OnlineStatusActive)
            {
                if (this.VariablesInformation == null || !this.VariablesInformation.Any())
                {
                    // Called only to fill VariablesInformation; the returned tree is discarded.
                    this.GetControllerHierarchyElements();
                }

                foreach (var trace in variables)
                {
                    this.VariablesInformation.Single(x => x.Id == trace.ParameterId).Guid = trace.Guid;
                }

                this.dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    // Checked inside the queued action, so a rate of 70000 (above 65535) throws on
                    // the dispatcher thread rather than to the caller of StartMonitoring.
                    if (sampleRate > ushort.MaxValue)
                    {
                        throw new ArgumentException($"Sample rate cannot be higher than {ushort.MaxValue}");
                    }

                    // Lazy: it is re-evaluated, with a Single lookup per trace, for every
                    // candidate variable tested below.
                    var variableFullNames = variables.Select(x => this.VariablesInformation.Single(v => v.Id == x.ParameterId));
                    var resource = GetResource(this.camProject);

                    var localVars = resource
                        .GetCollectionsItems<IAcfPou>()
                        .SelectMany(x => x.GetCollectionsItems<IAcfVariable>());

                    // Matches globals and POU locals by full name; Union removes entries that
                    // appear in both sequences.
                    var allVars = resource
                        .GetCollectionsItems<IAcfVariable>()
                        .Where(x => variableFullNames.Any(v => v.FullName == x.FullName))
                        .Union(
                            localVars.Where(x => variableFullNames.Any(v => v.FullName == x.FullName))
                        );

                    // Ends any earlier session first, so only one session is held at a time and
                    // its subscriptions are detached.
                    this.StopMonitoring();

                    // The returned session must be an AcfMonitoringSession, because it is cast to
                    // that type to mark it active.
                    this.monitoringSession = this.camProject.OnlineSessionManager.StartMonitoring(
                        allVars.ToList(),
                        (ushort)sampleRate,
                        "Test",
                        true,
                        true);

                    ((AcfMonitoringSession)this.monitoringSession).IsActive = true;

                    // Each subscription is activated and wired to the value handler, which then
                    // receives its changes.
                    foreach (IAcfMonitoringSubscription subscription in this.monitoringSession.Subscriptions)
                    {
                        if (this.monitoringSession != null)
                        {
                            subscription.IsActive = true;
                            subscription.PropertyChanged += this.AcfMonitoringSubscription_PropertyChanged;
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// Converts a subscription change into a double and forwards it. Only LogicalValue changes
        /// with Good quality produce a value; for any other property the value stays null and no
        /// handler is called. A value whose text parses as a double is used directly; otherwise a
        /// Bool maps true to 1 and false to 0.
        /// </summary>
        private void AcfMonitoringSubscription_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IAcfMonitoringSubscription subscription = sender as IAcfMonitoringSubscription;

            if (subscription == null)
            {
                return;
            }

            double? value = null;

            if (e.PropertyName == Micro800Controller.LogicalValueType)
            {
                if (subscription.GetValueQuality(AcfMonitoringValueType.LogicalValue) != AcfMonitoringValueQuality.Good)
                {
                    return;
                }

                if (double.TryParse(subscription.LogicalValue.ToString(), out double result))
                {
                    value = result;
                }
                else if (subscription.LogicalValue.DataType?.StandardDataType == AcfStandardDataType.Bool)
                {
                    // If the value is not an elementary bool, the cast throws and the change is
                    // dropped.
                    try
                    {
                        AcfElementaryValue logicalValue = subscription.LogicalValue as AcfElementaryValue;

                        if (logicalValue == null)
                        {
                            return;
                        }

                        bool val = (bool)logicalValue.Value;
                        value = val ? 1 : 0;
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
            }
            
            foreach (var handler in this.readHandlers)
            {
                if (value.HasValue)
                {
                    // Maps the subscription back to the trace Guid set in StartMonitoring; Single
                    // throws if the full name is missing from VariablesInformation.
                    var id = this.VariablesInformation.Single(x => x.FullName == subscription.Variable.FullName).Guid;

                    handler.Invoke(id, value);
                }
            }
        }

        /// <summary>
        /// With a trace, only its subscription is deactivated and detached, and the session keeps
        /// running; Single throws if the trace's id or name is not found. Without a trace, every
        /// subscription is detached and the session is stopped and cleared.
        /// </summary>
        public void StopMonitoring(TraceDefinition variable = null)
        {
            if (this.monitoringSession == null)
            {
                return;
            }

            if (variable != null)
            {
                var fullName = this.VariablesInformation.Single(x => x.Id == variable.ParameterId).FullName;
                IAcfMonitoringSubscription subscription = this.monitoringSession.Subscriptions.Single(x => x.Variable.FullName == fullName);
                subscription.IsActive = false;
                subscription.PropertyChanged -= this.AcfMonitoringSubscription_PropertyChanged;
                return;
            }

            foreach (IAcfMonitoringSubscription subscription in this.monitoringSession.Subscriptions)
            {
                subscription.IsActive = false;
                subscription.PropertyChanged -= this.AcfMonitoringSubscription_PropertyChanged;
            }

            this.camProject.OnlineSessionManager.StopMonitoring(this.monitoringSession);
            // Clearing the field makes IsReadingData false and makes later calls return early.
            this.monitoringSession = null;
        }

        /// <summary>
        /// The group's children are the filtered global variables; building them also registers
        /// them in VariablesInformation.
        /// </summary>
        private GroupSelectionItem CreateGlobalVariablesGroup(IAcfResource resource)
        {
            Guard.ArgumentNotNull(resource, "resource");

            GroupSelectionItem hierarchy = new GroupSelectionItem(DeviceType.Micro800);
            hierarchy.Name = Resources.GlobalVariables;
            hierarchy.Children = this.CreateParameterSelectionItems(resource.GetCollectionsItems<IAcfVariable>());

            return hierarchy;
        }

        /// <summary>
        /// One group per POU, in resource order, named after the POU.
        /// </summary>
        private IEnumerable<GroupSelectionItem> CreateProgramVariablesGroups(IAcfResource resource)
        {
            Guard.ArgumentNotNull(resource, "resource");

            var pous = resource.GetCollectionsItems<IAcfPou>();
            var groups = new List<GroupSelectionItem>();

            foreach (var pou in pous)
            {
                var hierarchy = new GroupSelectionItem(DeviceType.Micro800);
                hierarchy.Name = pou.Name;
                hierarchy.Children = this.CreateParameterSelectionItems(pou.GetCollectionsItems<IAcfVariable>());
                groups.Add(hierarchy);
            }

            return groups;
        }

        /// <summary>
        /// Keeps variables whose type passes IsAllowedType and gives each an Id from
        /// Micro800Helper.GenerateUShortForString over its full name. Registration in
        /// VariablesInformation happens during this call. The returned sequence is deferred, so
        /// each enumeration re-runs the query and creates new items.
        /// </summary>
        private IEnumerable<ParameterSelectionItem> CreateParameterSelectionItems(IEnumerable<IAcfVariable> variables)
        {
            Guard.ArgumentNotNull(variables, "variables");

            var variablesFound = variables
                .Where(x => this.IsAllowedType(x.DataType))
                .Select(x => new VariableInfo()
                {
                    Id = Micro800Helper.GenerateUShortForString(x.FullName),
                    Name = x.Name,
                    FullName = x.FullName,
                    IsBool = x.DataType.StandardDataType == AcfStandardDataType.Bool ? true : false
                });

            // Add newly found variables to the list of VariablesInformation
            this.VariablesInformation.AddRange(
                    variablesFound
                    .Where(x => !this.VariablesInformation.Any(v => v.Id == x.Id)) // This filter out any variables that are already loaded.
            );

            return variablesFound
                .Select(x => new ParameterSelectionItem(DeviceType.Micro800)
                {
                    Id = x.Id,
                    Name = x.Name,
                    FullName = x.FullName,
                    DeviceIdentifier = this.deviceIdentifier,
                    IsBool = x.IsBool
                });
        }

        /// <summary>
        /// Complex types are rejected even when their standard type is a listed key.
        /// </summary>
        private bool IsAllowedType(IAcfDataType dataType)
        {
            if (dataType.IsComplexType)
            {
                return false;
            }

            return Micro800Controller.SupportedDataTypes.ContainsKey(dataType.StandardDataType);
        }

        /// <summary>
        /// Takes the first resource of the first configuration; the null-conditional chain yields
        /// null when either is absent.
        /// </summary>
        private static IAcfResource GetResource(IAcfCamProject camProject)
        {
            return camProject.GetCollectionsItems<IAcfConfiguration>()
                                       ?.FirstOrDefault()
                                       ?.GetCollectionsItems<IAcfResource>()
                                       ?.FirstOrDefault() as IAcfResource;
        }

        /// <summary>
        /// Inclusive bounds of a data type, as returned through GetVariableDefinition.
        /// </summary>
        public struct StandardDataTypeMinMax
        {
            public double Min { get; set; }
            public double Max { get; set; }
        }
    }
}
