// Stand-in for the vendor OPC toolkit's .NET server side (Softing OPC Toolbox): no package registry
// serves it. The members that the OPC DA server program calls, doing the address-space work from
// what the program registers: a creator makes the root, the elements, the requests and the
// transactions; elements added under a parent get the item id parent.name; a client call on an
// item id (through the client stand-in, in the same process) finds the element, or asks the root
// for its data (QueryAddressSpaceElementData: the element the root keeps under the answer's user
// data, else a new one from the creator), converts a written value to the item's data type, then
// runs a read or write transaction through the
// program's own HandleReadRequests/HandleWriteRequests and waits for its requests to complete.
// COM registration and the OPC Foundation proxies are not rebuilt; the licence activation refuses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Softing.OPCToolbox.Client;

namespace Softing.OPCToolbox.Server
{
    public enum EnumTransactionType
    {
        READ = 1,
        WRITE = 2
    }

    [Flags]
    public enum EnumAccessRights
    {
        READABLE = 1,
        WRITEABLE = 2,
        READWRITEABLE = 3
    }

    /// <summary>How the value of an element is served: not at all (a branch), polled through a transaction, or from the reported cache.</summary>
    public enum EnumIoMode
    {
        NONE = 0,
        POLL = 1,
        REPORT = 2
    }

    public enum EnumAddressSpaceType
    {
        OBJECT_STRING_BASED = 1,
        STRING_BASED = 2,
        OBJECT_BASED = 3
    }

    public enum EnumApplicationType
    {
        EXECUTABLE = 0,
        LIBRARY = 1
    }

    public enum EnumFeature
    {
        DA_SERVER = 1
    }

    public enum EnumRequestState
    {
        CREATED = 0,
        PENDING = 1,
        COMPLETE = 2,
        Answered = COMPLETE,
        EnumRequestState_COMPLETE = COMPLETE
    }

    public delegate int ShutdownHandler();

    public delegate void AddedToAddressSpace();

    /// <summary>A node of the address space.</summary>
    public class AddressSpaceElement
    {
        private static int lastUserData;
        private readonly ArrayList children = new ArrayList();
        private AddressSpaceElement parent;

        public AddressSpaceElement()
        {
            UserData = (uint)Interlocked.Increment(ref lastUserData);
        }

        public AddressSpaceElement(string name, uint userData)
        {
            Name = name;
            UserData = userData;
        }

        public event AddedToAddressSpace AddedToAddressSpace;

        public virtual string Name { get; set; }

        public virtual bool HasChildren { get; set; }

        public uint UserData { get; set; }

        /// <summary>Adds the child, gives it its item id (parent id, delimiter, name) and tells it it is in the address space.</summary>
        public virtual bool AddChild(AddressSpaceElement aChild)
        {
            if (aChild == null)
            {
                return false;
            }
            lock (children)
            {
                children.Add(aChild);
            }
            aChild.parent = this;
            HasChildren = true;
            aChild.OnAdded(this);
            return true;
        }

        public virtual bool RemoveChild(AddressSpaceElement aChild)
        {
            lock (children)
            {
                if (!children.Contains(aChild))
                {
                    return false;
                }
                children.Remove(aChild);
            }
            aChild.parent = null;
            Application.Instance.Forget(aChild);
            return true;
        }

        public ArrayList GetChildren()
        {
            lock (children)
            {
                return new ArrayList(children);
            }
        }

        public AddressSpaceElement GetParent()
        {
            return parent;
        }

        internal virtual void OnAdded(AddressSpaceElement aParent)
        {
            RaiseAdded();
        }

        internal void RaiseAdded()
        {
            AddedToAddressSpace handler = AddedToAddressSpace;
            if (handler != null)
            {
                handler();
            }
        }
    }

    /// <summary>The root of an address space; it keeps every element by its user data.</summary>
    public class AddressSpaceRoot : AddressSpaceElement
    {
        protected Hashtable m_elements = Hashtable.Synchronized(new Hashtable());

        public AddressSpaceRoot()
        {
            Name = string.Empty;
        }

        /// <summary>The element the root keeps under a user data, or null.</summary>
        internal AddressSpaceElement Kept(uint userData)
        {
            return m_elements[userData] as AddressSpaceElement;
        }

        /// <summary>Called for an item id the address space does not hold; the default knows none.</summary>
        public virtual int QueryAddressSpaceElementData(string anElementID, out AddressSpaceElement anAddressSpaceElement)
        {
            anAddressSpaceElement = null;
            return (int)EnumResultCode.E_INVALIDITEMID;
        }
    }

    public class DaAddressSpaceRoot : AddressSpaceRoot
    {
        public DaAddressSpaceRoot(EnumAddressSpaceType type)
        {
            AddressSpaceType = type;
        }

        public EnumAddressSpaceType AddressSpaceType { get; private set; }
    }

    /// <summary>A property of an item.</summary>
    public class DaProperty
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public Type Datatype { get; set; }

        public EnumAccessRights AccessRights { get; set; }
    }

    /// <summary>A data-access element: a branch, or an item with a type, access rights and an I/O mode.</summary>
    public class DaAddressSpaceElement : AddressSpaceElement
    {
        private ValueQT cacheValue;

        public DaAddressSpaceElement()
        {
            AccessRights = EnumAccessRights.READABLE;
        }

        public DaAddressSpaceElement(string anItemID, string aName, uint anUserData, IntPtr anObjectHandle, IntPtr aParentHandle)
            : base(aName, anUserData)
        {
            ItemId = anItemID;
            AccessRights = EnumAccessRights.READABLE;
        }

        public virtual string ItemId { get; set; }

        public virtual EnumIoMode IoMode { get; set; }

        public virtual EnumAccessRights AccessRights { get; set; }

        public virtual Type Datatype { get; set; }

        /// <summary>Called when a client activates or deactivates the item.</summary>
        public virtual void Change(bool isActive, int anUpdateRate)
        {
            IsActive = isActive;
            UpdateRate = anUpdateRate;
        }

        public bool IsActive { get; private set; }

        public int UpdateRate { get; private set; }

        public virtual int QueryProperties(out ArrayList aPropertyList)
        {
            aPropertyList = null;
            return (int)EnumResultCode.S_OK;
        }

        /// <summary>Reports a new value of the item; reads of REPORT items are served from it.</summary>
        public int ValueChanged(ValueQT aNewValue)
        {
            if (aNewValue == null)
            {
                return (int)EnumResultCode.E_INVALIDARG;
            }
            cacheValue = new ValueQT(aNewValue.Data, aNewValue.Quality, aNewValue.TimeStamp);
            return (int)EnumResultCode.S_OK;
        }

        public int GetCacheValue(ref ValueQT aValue)
        {
            aValue = cacheValue;
            return aValue == null ? (int)EnumResultCode.E_FAIL : (int)EnumResultCode.S_OK;
        }

        internal override void OnAdded(AddressSpaceElement aParent)
        {
            DaAddressSpaceElement daParent = aParent as DaAddressSpaceElement;
            string parentId = daParent == null ? null : daParent.ItemId;
            char delimiter = Application.Instance.AddressSpaceDelimiter;
            ItemId = string.IsNullOrEmpty(parentId) ? Name : parentId + delimiter + Name;
            Application.Instance.Register(this);
            RaiseAdded();
        }
    }

    /// <summary>One read or write of one item (or property) within a transaction.</summary>
    public class DaRequest
    {
        private readonly ManualResetEvent completed = new ManualResetEvent(false);

        public DaRequest(EnumTransactionType transactionType, IntPtr sessionHandle, DaAddressSpaceElement anElement, int propertyID, IntPtr requestHandle)
        {
            TransactionType = transactionType;
            SessionHandle = sessionHandle;
            AddressSpaceElement = anElement;
            PropertyId = propertyID;
            RequestHandle = requestHandle;
            Result = EnumResultCode.E_FAIL;
            RequestState = EnumRequestState.CREATED;
        }

        public EnumTransactionType TransactionType { get; private set; }

        public IntPtr SessionHandle { get; private set; }

        public IntPtr RequestHandle { get; private set; }

        public DaAddressSpaceElement AddressSpaceElement { get; private set; }

        public int PropertyId { get; private set; }

        public ValueQT Value { get; set; }

        public EnumResultCode Result { get; set; }

        public EnumRequestState RequestState { get; set; }

        internal DaTransaction Transaction { get; set; }

        /// <summary>
        /// Hands the request's value and result back to the client; the request leaves its
        /// transaction's list.
        /// </summary>
        public int Complete()
        {
            RequestState = EnumRequestState.COMPLETE;
            if (Transaction != null)
            {
                Transaction.Requests.Remove(this);
            }
            completed.Set();
            return (int)EnumResultCode.S_OK;
        }

        internal bool WaitCompleted(int timeout)
        {
            return completed.WaitOne(timeout);
        }
    }

    /// <summary>The requests of one client call.</summary>
    public class DaTransaction
    {
        private static int lastKey;
        private readonly ArrayList requests;

        public DaTransaction(EnumTransactionType transactionType, DaRequest[] requestList, IntPtr sessionKey)
        {
            TransactionType = transactionType;
            SessionKey = sessionKey;
            Key = (uint)Interlocked.Increment(ref lastKey);
            requests = ArrayList.Synchronized(new ArrayList(requestList ?? new DaRequest[0]));
            foreach (DaRequest request in requests)
            {
                request.Transaction = this;
                request.RequestState = EnumRequestState.PENDING;
            }
        }

        public EnumTransactionType TransactionType { get; private set; }

        public IntPtr SessionKey { get; private set; }

        public uint Key { get; private set; }

        public ArrayList Requests
        {
            get { return requests; }
        }

        /// <summary>True when every request of the transaction has been completed (completed requests leave the list).</summary>
        public bool IsEmpty
        {
            get { return requests.Count == 0; }
        }

        public virtual int HandleReadRequests()
        {
            return (int)EnumResultCode.E_NOTIMPL;
        }

        public virtual int HandleWriteRequests()
        {
            return (int)EnumResultCode.E_NOTIMPL;
        }

        /// <summary>Answers every request of the transaction that has not been answered yet.</summary>
        public int CompleteRequests()
        {
            foreach (DaRequest request in requests.ToArray())
            {
                request.Complete();
            }
            return (int)EnumResultCode.S_OK;
        }
    }

    /// <summary>Makes the objects of the address space; the program derives its own.</summary>
    public class Creator
    {
        public virtual DaAddressSpaceRoot CreateDaAddressSpaceRoot()
        {
            return new DaAddressSpaceRoot(EnumAddressSpaceType.OBJECT_STRING_BASED);
        }

        public virtual DaAddressSpaceElement CreateInternalDaAddressSpaceElement(string anItemId, string aName, uint anUserData, IntPtr anObjectHandle, IntPtr aParentHandle)
        {
            return new DaAddressSpaceElement(anItemId, aName, anUserData, anObjectHandle, aParentHandle);
        }

        public virtual DaTransaction CreateTransaction(EnumTransactionType transactionType, DaRequest[] requestList, IntPtr sessionKey)
        {
            return new DaTransaction(transactionType, requestList, sessionKey);
        }

        public virtual DaRequest CreateRequest(EnumTransactionType aTransactionType, IntPtr aSessionHandle, DaAddressSpaceElement anElement, int aPropertyId, IntPtr aRequestHandle)
        {
            return new DaRequest(aTransactionType, aSessionHandle, anElement, aPropertyId, aRequestHandle);
        }
    }

    /// <summary>The OPC server application of the process.</summary>
    public class Application : IDaServerBackend
    {
        private static readonly Application instance = new Application();
        private readonly Dictionary<string, DaAddressSpaceElement> items = new Dictionary<string, DaAddressSpaceElement>();
        private readonly Dictionary<string, DaAddressSpaceElement> queried = new Dictionary<string, DaAddressSpaceElement>();

        private Application()
        {
            AddressSpaceDelimiter = '.';
            PropertyDelimiter = '#';
            RequestTimeout = 30000;
        }

        public static Application Instance
        {
            get { return instance; }
        }

        public event ShutdownHandler ShutdownRequest;

        public uint VersionOtb { get; set; }
        public EnumApplicationType AppType { get; set; }
        public string ClsidDa { get; set; }
        public string ProgIdDa { get; set; }
        public string VerIndProgIdDa { get; set; }
        public string Description { get; set; }
        public string ServiceName { get; set; }
        public short MajorVersion { get; set; }
        public short MinorVersion { get; set; }
        public short BuildNumber { get; set; }
        public string VendorInfo { get; set; }
        public int MinUpdateRateDa { get; set; }
        public uint ClientCheckPeriod { get; set; }
        public char AddressSpaceDelimiter { get; set; }
        public char PropertyDelimiter { get; set; }

        /// <summary>How long a client call waits for the program to complete its requests, in milliseconds.</summary>
        public int RequestTimeout { get; set; }

        public Creator Creator { get; private set; }

        public DaAddressSpaceRoot DaAddressSpaceRoot { get; private set; }

        public bool IsRunning { get; private set; }

        public int Initialize(Creator aCreator)
        {
            if (aCreator == null)
            {
                return (int)EnumResultCode.E_INVALIDARG;
            }
            Creator = aCreator;
            lock (items)
            {
                items.Clear();
                queried.Clear();
            }
            DaAddressSpaceRoot = aCreator.CreateDaAddressSpaceRoot();
            return (int)EnumResultCode.S_OK;
        }

        /// <summary>Licence activation of the toolkit: the stand-in holds no licence and refuses every key.</summary>
        public int Activate(EnumFeature feature, string activationKey)
        {
            return (int)EnumResultCode.E_ACCESSDENIED;
        }

        /// <summary>
        /// "regserver" / "unregserver" ask for the COM registration of the server, which is not
        /// rebuilt: the command is taken as done (S_FALSE: the program exits). Anything else runs
        /// the server (S_OK).
        /// </summary>
        public int ProcessCommandLine(string commandLine)
        {
            string lower = (commandLine ?? string.Empty).ToLowerInvariant();
            if (lower.Contains("regserver"))
            {
                return ResultCode.S_FALSE;
            }
            return ResultCode.S_OK;
        }

        /// <summary>Opens the server to clients: client sessions whose URL names its ProgID or CLSID reach it.</summary>
        public int Start()
        {
            if (Creator == null || DaAddressSpaceRoot == null)
            {
                return (int)EnumResultCode.E_FAIL;
            }
            IsRunning = true;
            DaServer.AttachBackend(this);
            return (int)EnumResultCode.S_OK;
        }

        public int Ready()
        {
            return IsRunning ? (int)EnumResultCode.S_OK : (int)EnumResultCode.E_FAIL;
        }

        public int Stop()
        {
            IsRunning = false;
            DaServer.DetachBackend(this);
            return (int)EnumResultCode.S_OK;
        }

        public int Terminate()
        {
            Stop();
            return (int)EnumResultCode.S_OK;
        }

        /// <summary>Asks the program to shut down, as a client or the OS would.</summary>
        public int RequestShutdown()
        {
            ShutdownHandler handler = ShutdownRequest;
            return handler == null ? (int)EnumResultCode.S_OK : handler();
        }

        internal void Register(DaAddressSpaceElement element)
        {
            if (string.IsNullOrEmpty(element.ItemId))
            {
                return;
            }
            lock (items)
            {
                items[element.ItemId] = element;
            }
        }

        internal void Forget(AddressSpaceElement element)
        {
            DaAddressSpaceElement daElement = element as DaAddressSpaceElement;
            lock (items)
            {
                if (daElement != null && daElement.ItemId != null)
                {
                    DaAddressSpaceElement known;
                    if (items.TryGetValue(daElement.ItemId, out known) && known == daElement)
                    {
                        items.Remove(daElement.ItemId);
                    }
                }
            }
            foreach (AddressSpaceElement child in element.GetChildren())
            {
                Forget(child);
            }
        }

        bool IDaServerBackend.Serves(string url)
        {
            if (!IsRunning || string.IsNullOrEmpty(url))
            {
                return false;
            }
            return (!string.IsNullOrEmpty(ProgIdDa) && url.IndexOf(ProgIdDa, StringComparison.OrdinalIgnoreCase) >= 0)
                || (!string.IsNullOrEmpty(ClsidDa) && url.IndexOf(ClsidDa.Trim('{', '}'), StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>
        /// Finds the element of an item id: one added to the tree, one made on an earlier query, or
        /// one for the data the root's QueryAddressSpaceElementData gives.
        /// </summary>
        internal int FindItem(string itemId, out DaAddressSpaceElement element)
        {
            element = null;
            if (string.IsNullOrEmpty(itemId) || DaAddressSpaceRoot == null)
            {
                return (int)EnumResultCode.E_INVALIDITEMID;
            }
            lock (items)
            {
                if (items.TryGetValue(itemId, out element) || queried.TryGetValue(itemId, out element))
                {
                    return (int)EnumResultCode.S_OK;
                }
            }
            AddressSpaceElement found;
            int result = DaAddressSpaceRoot.QueryAddressSpaceElementData(itemId, out found);
            DaAddressSpaceElement data = found as DaAddressSpaceElement;
            if (result < 0 || data == null)
            {
                return result < 0 ? result : (int)EnumResultCode.E_INVALIDITEMID;
            }
            // As in a string-based address space: the root's answer gives the element's data; the
            // element is the one the root keeps under that user data, else the creator makes one
            // for the item id with that data.
            element = DaAddressSpaceRoot.Kept(data.UserData) as DaAddressSpaceElement;
            if (element == null)
            {
                element = Creator.CreateInternalDaAddressSpaceElement(itemId, data.Name, data.UserData, IntPtr.Zero, IntPtr.Zero);
                element.IoMode = data.IoMode;
                element.AccessRights = data.AccessRights;
                element.Datatype = data.Datatype;
                element.HasChildren = data.HasChildren;
            }
            lock (queried)
            {
                queried[itemId] = element;
            }
            element.RaiseAdded();
            return (int)EnumResultCode.S_OK;
        }

        int IDaServerBackend.Read(string itemId, out ValueQT value)
        {
            value = new ValueQT(null, EnumQuality.BAD, DateTime.Now);
            DaAddressSpaceElement element;
            int result = FindItem(itemId, out element);
            if (result < 0)
            {
                return result;
            }
            if (element.IoMode == EnumIoMode.NONE)
            {
                return (int)EnumResultCode.E_INVALIDITEMID;
            }
            if ((element.AccessRights & EnumAccessRights.READABLE) == 0)
            {
                return (int)EnumResultCode.E_ACCESSDENIED;
            }
            if (element.IoMode == EnumIoMode.REPORT)
            {
                ValueQT cached = null;
                element.GetCacheValue(ref cached);
                value = cached ?? new ValueQT(null, EnumQuality.BAD_WAITING_FOR_INITIAL_DATA, DateTime.Now);
                return (int)EnumResultCode.S_OK;
            }
            DaRequest request = Run(EnumTransactionType.READ, element, null);
            if (request.RequestState != EnumRequestState.COMPLETE)
            {
                return (int)EnumResultCode.E_FAIL;
            }
            if (request.Value != null)
            {
                value = request.Value;
            }
            return (int)request.Result;
        }

        int IDaServerBackend.Write(string itemId, ValueQT value)
        {
            DaAddressSpaceElement element;
            int result = FindItem(itemId, out element);
            if (result < 0)
            {
                return result;
            }
            if (element.IoMode == EnumIoMode.NONE)
            {
                return (int)EnumResultCode.E_INVALIDITEMID;
            }
            if ((element.AccessRights & EnumAccessRights.WRITEABLE) == 0)
            {
                return (int)EnumResultCode.E_ACCESSDENIED;
            }
            // As the toolkit does, the written value reaches the program in the item's data type.
            if (value.Data != null && element.Datatype != null && !element.Datatype.IsInstanceOfType(value.Data))
            {
                try
                {
                    value = new ValueQT(Convert.ChangeType(value.Data, element.Datatype, System.Globalization.CultureInfo.InvariantCulture), value.Quality, value.TimeStamp);
                }
                catch (Exception e)
                {
                    if (e is InvalidCastException || e is FormatException || e is OverflowException)
                    {
                        return (int)EnumResultCode.E_OPC_BADTYPE;
                    }
                    throw;
                }
            }
            DaRequest request = Run(EnumTransactionType.WRITE, element, value);
            if (request.RequestState != EnumRequestState.COMPLETE)
            {
                return (int)EnumResultCode.E_FAIL;
            }
            return (int)request.Result;
        }

        private DaRequest Run(EnumTransactionType type, DaAddressSpaceElement element, ValueQT value)
        {
            DaRequest request = Creator.CreateRequest(type, IntPtr.Zero, element, 0, IntPtr.Zero);
            if (value != null)
            {
                request.Value = value;
            }
            DaTransaction transaction = Creator.CreateTransaction(type, new[] { request }, IntPtr.Zero);
            if (type == EnumTransactionType.READ)
            {
                transaction.HandleReadRequests();
            }
            else
            {
                transaction.HandleWriteRequests();
            }
            request.WaitCompleted(RequestTimeout);
            return request;
        }
    }
}
