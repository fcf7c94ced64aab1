// Stand-in for the activation core library (TorvaZa.FactoryTalk.FTACore), the client of the licence
// runtimes (FlexNet, CodeMeter) and of the activation web service, which is not in this tree. Its
// types hold only the members that the activation tools call, written from those callers. No
// licence runtime is behind it: it finds no activation, binding, feature or server, and every
// licence operation is refused; web-service calls go to the web service stand-in, which refuses
// every serial number.
using System;
using System.Collections.Generic;

namespace TorvaZa.FactoryTalk.FTACore
{
    /// <summary>
    /// An activation of this computer (or of a transport file) that can be moved to another host
    /// (rehosted). The licence runtime makes the rehost code and deletes the local licence; with no
    /// runtime behind this stand-in both are refused and Error says so.
    /// </summary>
    public abstract class RehostInfo
    {
        protected RehostInfo(string serialNumber, BindingInfo binding, string productName, int quantity, int quantityAvailable,
            string expiration, string version, string productVersion, uint sedbId, string rehostSedbIds, uint activationSedbId,
            string computerName, TransportFile transport)
        {
            this.SerialNumber = serialNumber;
            this.Binding = binding;
            this.ProductName = productName;
            this.Quantity = quantity;
            this.QuantityAvailable = quantityAvailable;
            DateTime expires;
            if (DateTime.TryParse(expiration, out expires))
            {
                this.Expiration = expires;
            }
            this.Version = version;
            this.ProductVersion = productVersion;
            this.SedbId = sedbId;
            this.RehostSebIds = rehostSedbIds;
            this.ActivationSedbId = activationSedbId;
            this.ComputerName = computerName;
            this.Transport = transport;
        }

        public string SerialNumber { get; private set; }
        public BindingInfo Binding { get; private set; }
        public string HostID { get { return this.Binding == null ? string.Empty : this.Binding.HostID; } }
        public string ProductName { get; private set; }
        public int Quantity { get; set; }
        public int QuantityAvailable { get; private set; }
        public DateTime? Expiration { get; private set; }
        public string Version { get; private set; }
        public string ProductVersion { get; private set; }
        public uint SedbId { get; private set; }
        public string RehostSebIds { get; private set; }
        public uint ActivationSedbId { get; private set; }
        public string ComputerName { get; private set; }
        public TransportFile Transport { get; private set; }
        public string RehostCode { get; private set; }
        public bool IsDeleted { get; set; }
        public string Error { get; set; }

        public abstract bool IsCodeMeter { get; }
        public bool IsFlexNet { get { return !this.IsCodeMeter; } }

        /// <summary>
        /// The rehost code proves to the web service that the local licence is gone; only the
        /// licence runtime can give it.
        /// </summary>
        public void GenerateRehostCode()
        {
            this.RehostCode = null;
            this.Error = ActivationRuntime.NotInstalled;
        }

        public void DeleteFromActivationFiles(List<string> searchPath)
        {
            this.Error = ActivationRuntime.NotInstalled;
        }

        public void UserCancel()
        {
            this.Error = "Cancelled by the user.";
        }

        public void LogAuditSuccess()
        {
            Tracer.TraceVerbose("Audit: {0} {1} on {2}", this.ProductName, this.SerialNumber, this.HostID);
        }
    }

    public class RehostFnp : RehostInfo
    {
        public RehostFnp(string serialNumber, BindingInfo binding, string productName, int quantity, int quantityAvailable,
            string expiration, string version, string productVersion, uint sedbId, string rehostSedbIds, uint activationSedbId,
            string computerName, TransportFile transport)
            : base(serialNumber, binding, productName, quantity, quantityAvailable, expiration, version, productVersion, sedbId,
                   rehostSedbIds, activationSedbId, computerName, transport)
        {
        }

        public override bool IsCodeMeter { get { return false; } }
    }

    public class RehostCm : RehostInfo
    {
        public RehostCm(string serialNumber, BindingInfo binding, string productName, int quantity, int quantityAvailable,
            string expiration, string version, string productVersion, uint sedbId, string rehostSedbIds, uint activationSedbId,
            string computerName, TransportFile transport)
            : base(serialNumber, binding, productName, quantity, quantityAvailable, expiration, version, productVersion, sedbId,
                   rehostSedbIds, activationSedbId, computerName, transport)
        {
        }

        public override bool IsCodeMeter { get { return true; } }
    }

    public class RehostList : List<RehostInfo>
    {
    }

    /// <summary>
    /// An activation that can be renewed (refreshed) through the web service, with the expiry the
    /// renewal would give.
    /// </summary>
    public class RefreshInfo
    {
        public RefreshInfo(RehostInfo rehostInfo, DateTime? expirationDate, string productVersion, bool displayOnRefreshable)
        {
            this.RehostInfo = rehostInfo;
            this.ExpirationDate = expirationDate;
            this.ProductVersion = productVersion;
            this.DisplayOnRefreshable = displayOnRefreshable;
        }

        public RehostInfo RehostInfo { get; private set; }
        public DateTime? ExpirationDate { get; set; }
        public string ProductVersion { get; set; }
        public bool DisplayOnRefreshable { get; set; }

        public void LogAuditSuccess()
        {
            this.RehostInfo.LogAuditSuccess();
        }
    }

    public class RefreshList : List<RefreshInfo>
    {
    }

    /// <summary>
    /// One activation of a container update: what another computer fetched for this one.
    /// </summary>
    public class ContainerUpdateDetail
    {
        public string SerialNumber { get; set; }
        public string ProductName { get; set; }
        public int Quantity { get; set; }
        public DateTime? Expiration { get; set; }
        public string Version { get; set; }
        public string ProductVersion { get; set; }
        public uint SedbId { get; set; }
        public string RehostSedbIds { get; set; }
        public uint ActivationSedbId { get; set; }
    }

    /// <summary>
    /// Activations fetched on another computer for a binding of this one, carried in a transport file.
    /// </summary>
    public class ContainerUpdate
    {
        private readonly List<RehostInfo> rehostInfos = new List<RehostInfo>();

        public ContainerUpdate(string bindingId, string bindingTypeString, string fileName, string data, TransportFile transport)
        {
            this.BindingId = bindingId;
            this.BindingTypeString = bindingTypeString;
            this.FileName = fileName;
            this.Data = data;
            this.Transport = transport;
            this.Details = new List<ContainerUpdateDetail>();
        }

        public string BindingId { get; private set; }
        public string BindingTypeString { get; private set; }
        public string FileName { get; private set; }
        /// <summary>
        /// The licence file or CodeMeter update, as text.
        /// </summary>
        public string Data { get; private set; }
        public List<ContainerUpdateDetail> Details { get; private set; }
        public TransportFile Transport { get; private set; }

        public bool BindingTypeCodemeter()
        {
            return BindingInfo.IsCodeMeterBindingByTypeCodeString(this.BindingTypeString);
        }

        /// <summary>
        /// The binding of the given computer that this update is for, from the transport file.
        /// </summary>
        public BindingInfo GetBinding(string computerName)
        {
            return BindingCollection.Find(this.Transport.Bindings.EverythingEnumerator,
                b => string.Equals(b.ComputerName, computerName, StringComparison.OrdinalIgnoreCase)
                     && string.Equals(b.HostID, this.BindingId, StringComparison.OrdinalIgnoreCase));
        }

        public void AddRehostInfo(RehostInfo info)
        {
            this.rehostInfos.Add(info);
        }

        public IEnumerable<RehostInfo> RehostInfos()
        {
            return this.rehostInfos;
        }
    }

    /// <summary>
    /// Proof, written back to a transport file, that an update was taken in on its binding.
    /// </summary>
    public class ReceiptInfo
    {
        public ReceiptInfo(string bindingId, IEnumerable<ContainerUpdateDetail> details)
        {
            this.BindingId = bindingId;
            this.Details = new List<ContainerUpdateDetail>(details);
        }

        public string BindingId { get; private set; }
        public List<ContainerUpdateDetail> Details { get; private set; }
    }

    /// <summary>
    /// A receipt of one activation, sent to the web service so the rehost is completed there.
    /// </summary>
    public class RehostReceipt
    {
        public RehostReceipt(string serialNumber, string productName, string productVersion, uint sedbId, uint activationSedbId,
            string rehostSedbIds, int quantity, DateTime? expiration, bool processed, BindingInfo binding, TransportFile transport)
        {
            this.SerialNumber = serialNumber;
            this.ProductName = productName;
            this.ProductVersion = productVersion;
            this.SedbId = sedbId;
            this.ActivationSedbId = activationSedbId;
            this.RehostSedbIds = rehostSedbIds;
            this.Quantity = quantity;
            this.Expiration = expiration;
            this.Processed = processed;
            this.Binding = binding;
            this.Transport = transport;
        }

        public string SerialNumber { get; private set; }
        public string ProductName { get; private set; }
        public string ProductVersion { get; private set; }
        public uint SedbId { get; private set; }
        public uint ActivationSedbId { get; private set; }
        public string RehostSedbIds { get; private set; }
        public int Quantity { get; private set; }
        public DateTime? Expiration { get; private set; }
        public bool Processed { get; set; }
        public BindingInfo Binding { get; private set; }
        public TransportFile Transport { get; private set; }
        public string Error { get; set; }
    }
}
