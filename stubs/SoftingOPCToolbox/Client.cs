// Stand-in for the vendor OPC toolkit's .NET client (Softing OPC Toolbox): no package registry
// serves it. Reads and writes reach a server started in this process through the toolkit's server
// side (Server.cs) when the URL names its ProgID or CLSID. Otherwise sessions, subscriptions and
// items work against an in-memory OPC DA address space, one per server URL (the controller's OPC
// server is a device and is not rebuilt): a write stores
// the value, a read returns it, and an active subscription reports the changed values of its items
// through DataChanged, on a pool thread as the toolkit's callback thread would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Softing.OPCToolbox.Client
{
    /// <summary>Whether a call completes before it returns.</summary>
    public enum EnumExecutionType
    {
        SYNCHRONOUS = 0,
        ASYNCHRONOUS = 1
    }

    /// <summary>How a call is carried out.</summary>
    public class ExecutionOptions
    {
        public ExecutionOptions()
            : this(EnumExecutionType.SYNCHRONOUS, 0)
        {
        }

        public ExecutionOptions(EnumExecutionType executionType, uint executionContext)
        {
            ExecutionType = executionType;
            ExecutionContext = executionContext;
        }

        public EnumExecutionType ExecutionType { get; set; }

        public uint ExecutionContext { get; set; }
    }

    /// <summary>Reports that an element has moved to another state.</summary>
    public delegate void PerformStateTransitionEventHandler(ObjectSpaceElement obj, uint executionContext, int result);

    /// <summary>A session, subscription or item, with its state.</summary>
    public abstract class ObjectSpaceElement
    {
        private EnumObjectState currentState;

        /// <summary>Raised after every change of state.</summary>
        public event PerformStateTransitionEventHandler PerformStateTransitionCompleted;

        public EnumObjectState CurrentState
        {
            get { return currentState; }
        }

        internal void SetState(EnumObjectState state, ExecutionOptions executionOptions)
        {
            if (currentState == state)
            {
                return;
            }
            currentState = state;
            PerformStateTransitionEventHandler handler = PerformStateTransitionCompleted;
            if (handler != null)
            {
                handler(this, executionOptions == null ? 0 : executionOptions.ExecutionContext, ResultCode.S_OK);
            }
        }
    }

    /// <summary>Changed values of the items of a subscription.</summary>
    public delegate void DataChangedEventHandler(DaSubscription aDaSubscription, DaItem[] items, ValueQT[] values, int[] results);

    /// <summary>The client application: it keeps the sessions that are open.</summary>
    public class Application
    {
        private static readonly Application instance = new Application();
        private readonly List<DaSession> sessions = new List<DaSession>();

        public static Application Instance
        {
            get { return instance; }
        }

        public DaSession[] DaSessionList
        {
            get { lock (sessions) { return sessions.ToArray(); } }
        }

        internal void AddDaSession(DaSession session)
        {
            lock (sessions) { sessions.Add(session); }
        }

        public int RemoveDaSession(DaSession session)
        {
            if (session == null)
            {
                return ResultCode.E_INVALIDARG;
            }
            session.Disconnect(null);
            lock (sessions)
            {
                return sessions.Remove(session) ? ResultCode.S_OK : ResultCode.E_FAIL;
            }
        }
    }

    /// <summary>An OPC DA server running in this process (the server side of the toolkit).</summary>
    internal interface IDaServerBackend
    {
        bool Serves(string url);

        int Read(string itemId, out ValueQT value);

        int Write(string itemId, ValueQT value);
    }

    /// <summary>
    /// The address space of one OPC DA server: a server started in this process whose ProgID or
    /// CLSID the URL names, else an in-memory one.
    /// </summary>
    internal sealed class DaServer
    {
        private static readonly Dictionary<string, DaServer> servers = new Dictionary<string, DaServer>(StringComparer.OrdinalIgnoreCase);
        private static readonly List<IDaServerBackend> backends = new List<IDaServerBackend>();
        private string url;

        internal static void AttachBackend(IDaServerBackend backend)
        {
            lock (backends) { if (!backends.Contains(backend)) backends.Add(backend); }
        }

        internal static void DetachBackend(IDaServerBackend backend)
        {
            lock (backends) { backends.Remove(backend); }
        }

        private IDaServerBackend Backend
        {
            get { lock (backends) { return backends.FirstOrDefault(b => b.Serves(url)); } }
        }
        private readonly Dictionary<string, ValueQT> values = new Dictionary<string, ValueQT>(StringComparer.OrdinalIgnoreCase);
        private readonly List<DaSubscription> subscriptions = new List<DaSubscription>();

        public static DaServer Get(string url)
        {
            lock (servers)
            {
                DaServer server;
                if (!servers.TryGetValue(url ?? string.Empty, out server))
                {
                    server = new DaServer { url = url };
                    servers.Add(url ?? string.Empty, server);
                }
                return server;
            }
        }

        public int Read(string itemId, out ValueQT value)
        {
            IDaServerBackend backend = Backend;
            if (backend != null)
            {
                return backend.Read(itemId, out value);
            }
            lock (values)
            {
                ValueQT stored;
                if (!string.IsNullOrEmpty(itemId) && values.TryGetValue(itemId, out stored))
                {
                    value = new ValueQT(stored.Data, stored.Quality, stored.TimeStamp);
                    return ResultCode.S_OK;
                }
            }
            value = new ValueQT(null, EnumQuality.BAD, DateTime.Now);
            return ResultCode.OPC_E_UNKNOWNITEMID;
        }

        public int Write(string itemId, ValueQT value)
        {
            if (string.IsNullOrEmpty(itemId) || value == null)
            {
                return ResultCode.E_INVALIDARG;
            }
            IDaServerBackend backend = Backend;
            if (backend != null)
            {
                return backend.Write(itemId, value);
            }
            ValueQT stored = new ValueQT(value.Data,
                value.Quality == EnumQuality.QUALITY_NOT_SET ? EnumQuality.GOOD : value.Quality,
                value.TimeStamp == default(DateTime) || value.TimeStamp == DateTime.MinValue ? DateTime.Now : value.TimeStamp);
            lock (values)
            {
                values[itemId] = stored;
            }
            DaSubscription[] active;
            lock (subscriptions)
            {
                active = subscriptions.Where(s => s.CurrentState == EnumObjectState.ACTIVATED).ToArray();
            }
            foreach (DaSubscription subscription in active)
            {
                subscription.ReportChange(itemId, stored);
            }
            return ResultCode.S_OK;
        }

        public void Attach(DaSubscription subscription)
        {
            lock (subscriptions) { if (!subscriptions.Contains(subscription)) subscriptions.Add(subscription); }
        }

        public void Detach(DaSubscription subscription)
        {
            lock (subscriptions) { subscriptions.Remove(subscription); }
        }
    }

    /// <summary>A connection to one OPC DA server.</summary>
    public class DaSession : ObjectSpaceElement
    {
        private readonly List<DaSubscription> subscriptions = new List<DaSubscription>();

        public DaSession(string url)
        {
            Url = url;
            Server = DaServer.Get(url);
            Application.Instance.AddDaSession(this);
        }

        public string Url { get; private set; }

        internal DaServer Server { get; private set; }

        public bool Valid
        {
            get { return !string.IsNullOrEmpty(Url); }
        }

        public DaSubscription[] SubscriptionList
        {
            get { lock (subscriptions) { return subscriptions.ToArray(); } }
        }

        internal void AddDaSubscription(DaSubscription subscription)
        {
            lock (subscriptions) { subscriptions.Add(subscription); }
        }

        public int RemoveDaSubscription(DaSubscription subscription)
        {
            if (subscription == null)
            {
                return ResultCode.E_INVALIDARG;
            }
            subscription.Disconnect(null);
            lock (subscriptions)
            {
                return subscriptions.Remove(subscription) ? ResultCode.S_OK : ResultCode.E_FAIL;
            }
        }

        public int Connect(bool deep, bool active, ExecutionOptions executionOptions)
        {
            if (!Valid)
            {
                return ResultCode.E_FAIL;
            }
            SetState(active ? EnumObjectState.ACTIVATED : EnumObjectState.CONNECTED, executionOptions);
            if (deep)
            {
                foreach (DaSubscription subscription in SubscriptionList)
                {
                    subscription.Connect(true, active, executionOptions);
                }
            }
            return ResultCode.S_OK;
        }

        public int Disconnect(ExecutionOptions executionOptions)
        {
            foreach (DaSubscription subscription in SubscriptionList)
            {
                subscription.Disconnect(executionOptions);
            }
            SetState(EnumObjectState.DISCONNECTED, executionOptions);
            return ResultCode.S_OK;
        }

        public int Read(uint maxAge, string[] itemIDs, string[] itemPaths, out ValueQT[] values, out int[] results, ExecutionOptions executionOptions)
        {
            int count = itemIDs == null ? 0 : itemIDs.Length;
            values = new ValueQT[count];
            results = new int[count];
            if (CurrentState == EnumObjectState.DISCONNECTED)
            {
                return ResultCode.E_FAIL;
            }
            bool allGood = true;
            for (int i = 0; i < count; i++)
            {
                results[i] = Server.Read(itemIDs[i], out values[i]);
                allGood &= results[i] == ResultCode.S_OK;
            }
            return allGood ? ResultCode.S_OK : ResultCode.S_FALSE;
        }

        public int Write(string[] itemIDs, string[] itemPaths, ValueQT[] values, out int[] results, ExecutionOptions executionOptions)
        {
            int count = itemIDs == null ? 0 : itemIDs.Length;
            results = new int[count];
            if (CurrentState == EnumObjectState.DISCONNECTED || values == null || values.Length < count)
            {
                return ResultCode.E_FAIL;
            }
            bool allGood = true;
            for (int i = 0; i < count; i++)
            {
                results[i] = Server.Write(itemIDs[i], values[i]);
                allGood &= results[i] == ResultCode.S_OK;
            }
            return allGood ? ResultCode.S_OK : ResultCode.S_FALSE;
        }
    }

    /// <summary>A group of items whose changes the server reports.</summary>
    public class DaSubscription : ObjectSpaceElement
    {
        private readonly List<DaItem> items = new List<DaItem>();

        public DaSubscription(uint updateRate, DaSession parentSession)
        {
            RequestedUpdateRate = updateRate;
            DaSession = parentSession;
            if (parentSession != null)
            {
                parentSession.AddDaSubscription(this);
            }
        }

        public event DataChangedEventHandler DataChanged;

        public string Name { get; set; }

        public uint RequestedUpdateRate { get; set; }

        /// <summary>The update rate the server grants: the in-memory server grants the one asked for.</summary>
        public uint RevisedUpdateRate
        {
            get { return RequestedUpdateRate; }
        }

        public DaSession DaSession { get; private set; }

        public bool Valid
        {
            get { return DaSession != null && DaSession.Valid; }
        }

        public DaItem[] ItemList
        {
            get { lock (items) { return items.ToArray(); } }
        }

        internal void AddDaItem(DaItem item)
        {
            lock (items) { items.Add(item); }
        }

        public int RemoveDaItem(DaItem item)
        {
            lock (items)
            {
                return items.Remove(item) ? ResultCode.S_OK : ResultCode.E_FAIL;
            }
        }

        public int Connect(bool deep, bool active, ExecutionOptions executionOptions)
        {
            if (!Valid)
            {
                return ResultCode.E_FAIL;
            }
            SetState(active ? EnumObjectState.ACTIVATED : EnumObjectState.CONNECTED, executionOptions);
            DaSession.Server.Attach(this);
            if (deep)
            {
                foreach (DaItem item in ItemList)
                {
                    item.SetState(CurrentState, executionOptions);
                }
            }
            if (active)
            {
                Refresh(0, executionOptions);
            }
            return ResultCode.S_OK;
        }

        public int Disconnect(ExecutionOptions executionOptions)
        {
            if (DaSession != null)
            {
                DaSession.Server.Detach(this);
            }
            SetState(EnumObjectState.DISCONNECTED, executionOptions);
            foreach (DaItem item in ItemList)
            {
                item.SetState(EnumObjectState.DISCONNECTED, executionOptions);
            }
            return ResultCode.S_OK;
        }

        /// <summary>Checks that the server accepts the items.</summary>
        public int ValidateDaItems(DaItem[] itemsToValidate, out int[] results, ExecutionOptions executionOptions)
        {
            int count = itemsToValidate == null ? 0 : itemsToValidate.Length;
            results = new int[count];
            if (!Valid)
            {
                return ResultCode.E_FAIL;
            }
            bool allGood = true;
            for (int i = 0; i < count; i++)
            {
                results[i] = itemsToValidate[i] != null && !string.IsNullOrEmpty(itemsToValidate[i].Id) ? ResultCode.S_OK : ResultCode.E_INVALIDARG;
                allGood &= results[i] == ResultCode.S_OK;
            }
            return allGood ? ResultCode.S_OK : ResultCode.S_FALSE;
        }

        public int Read(uint maxAge, DaItem[] itemsToRead, out ValueQT[] values, out int[] results, ExecutionOptions executionOptions)
        {
            int count = itemsToRead == null ? 0 : itemsToRead.Length;
            values = new ValueQT[count];
            results = new int[count];
            if (CurrentState == EnumObjectState.DISCONNECTED)
            {
                return ResultCode.E_FAIL;
            }
            bool allGood = true;
            for (int i = 0; i < count; i++)
            {
                results[i] = DaSession.Server.Read(itemsToRead[i].Id, out values[i]);
                allGood &= results[i] == ResultCode.S_OK;
            }
            return allGood ? ResultCode.S_OK : ResultCode.S_FALSE;
        }

        /// <summary>Reports the current values of all active items that hold one.</summary>
        public int Refresh(uint maxAge, ExecutionOptions executionOptions)
        {
            if (CurrentState != EnumObjectState.ACTIVATED)
            {
                return ResultCode.E_FAIL;
            }
            var changed = new List<DaItem>();
            var values = new List<ValueQT>();
            foreach (DaItem item in ItemList.Where(i => i.CurrentState == EnumObjectState.ACTIVATED))
            {
                ValueQT value;
                if (DaSession.Server.Read(item.Id, out value) == ResultCode.S_OK)
                {
                    changed.Add(item);
                    values.Add(value);
                }
            }
            Raise(changed, values);
            return ResultCode.S_OK;
        }

        internal void ReportChange(string itemId, ValueQT value)
        {
            var changed = ItemList.Where(i => i.CurrentState == EnumObjectState.ACTIVATED
                && string.Equals(i.Id, itemId, StringComparison.OrdinalIgnoreCase)).ToList();
            Raise(changed, changed.Select(i => new ValueQT(value.Data, value.Quality, value.TimeStamp)).ToList());
        }

        private void Raise(List<DaItem> changed, List<ValueQT> values)
        {
            DataChangedEventHandler handler = DataChanged;
            if (handler == null || changed.Count == 0)
            {
                return;
            }
            DaItem[] changedItems = changed.ToArray();
            ValueQT[] changedValues = values.ToArray();
            int[] results = new int[changedItems.Length];
            for (int i = 0; i < changedItems.Length; i++)
            {
                changedItems[i].ValueQT = changedValues[i];
            }
            ThreadPool.QueueUserWorkItem(_ => handler(this, changedItems, changedValues, results));
        }
    }

    /// <summary>One item of the server's address space, in a subscription.</summary>
    public class DaItem : ObjectSpaceElement
    {
        public DaItem(string itemId, DaSubscription parentSubscription)
        {
            Id = itemId;
            DaSubscription = parentSubscription;
            if (parentSubscription != null)
            {
                parentSubscription.AddDaItem(this);
                SetState(parentSubscription.CurrentState, null);
            }
        }

        public string Id { get; private set; }

        public string Path { get; set; }

        public DaSubscription DaSubscription { get; private set; }

        /// <summary>The value last reported for the item.</summary>
        public ValueQT ValueQT { get; set; }

        /// <summary>The text of the value last reported, or null when there is none.</summary>
        public string ValueToString
        {
            get
            {
                ValueQT value = ValueQT;
                return value == null || value.Data == null ? null : value.Data.ToString();
            }
        }

        public bool Valid
        {
            get { return DaSubscription != null && DaSubscription.Valid && !string.IsNullOrEmpty(Id); }
        }

        public int Connect(bool deep, bool active, ExecutionOptions executionOptions)
        {
            if (!Valid || DaSubscription.CurrentState == EnumObjectState.DISCONNECTED)
            {
                return ResultCode.E_FAIL;
            }
            SetState(active ? EnumObjectState.ACTIVATED : EnumObjectState.CONNECTED, executionOptions);
            return ResultCode.S_OK;
        }

        public int Disconnect(ExecutionOptions executionOptions)
        {
            SetState(EnumObjectState.DISCONNECTED, executionOptions);
            return ResultCode.S_OK;
        }

        public int Read(uint maxAge, out ValueQT value, out int result)
        {
            return Read(maxAge, out value, out result, null);
        }

        public int Read(uint maxAge, out ValueQT value, out int result, ExecutionOptions executionOptions)
        {
            if (!Valid || CurrentState == EnumObjectState.DISCONNECTED)
            {
                value = new ValueQT(null, EnumQuality.BAD_NOT_CONNECTED, DateTime.Now);
                result = ResultCode.E_FAIL;
                return ResultCode.E_FAIL;
            }
            result = DaSubscription.DaSession.Server.Read(Id, out value);
            return result;
        }

        public int Write(ValueQT value, out int result, ExecutionOptions executionOptions)
        {
            if (!Valid || CurrentState == EnumObjectState.DISCONNECTED)
            {
                result = ResultCode.E_FAIL;
                return ResultCode.E_FAIL;
            }
            result = DaSubscription.DaSession.Server.Write(Id, value);
            return result;
        }
    }
}
