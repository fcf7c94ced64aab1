// Stand-in for the activation core library (TorvaZa.FactoryTalk.FTACore), the client of the licence
// runtimes (FlexNet, CodeMeter) and of the activation web service, which is not in this tree. Its
// types hold only the members that the activation tools call, written from those callers. No
// licence runtime is behind it: it finds no activation, binding, feature or server, and every
// licence operation is refused; web-service calls go to the web service stand-in, which refuses
// every serial number.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace TorvaZa.FactoryTalk.FTACore
{
    public class TransportFileException : Exception
    {
        public TransportFileException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The XML file that carries bindings, rehost requests, activations fetched for other
    /// computers (updates) and their receipts between a computer without internet and one with it.
    /// A missing file reads as empty.
    /// </summary>
    public class TransportFile
    {
        private readonly string fileSpec;

        public TransportFile(string fileSpec)
        {
            this.fileSpec = fileSpec;
            this.Bindings = new BindingCollection();
            this.RehostList = new RehostList();
            this.ContainerUpdates = new List<ContainerUpdate>();
            this.Receipts = new List<ReceiptInfo>();
        }

        public BindingCollection Bindings { get; private set; }
        public RehostList RehostList { get; private set; }
        public List<ContainerUpdate> ContainerUpdates { get; private set; }
        public List<ReceiptInfo> Receipts { get; private set; }

        /// <summary>
        /// Null when the file can be read and written, else why not.
        /// </summary>
        public static string ValidateTransportFileAccess(string fileSpec)
        {
            try
            {
                using (new FileStream(fileSpec, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
                {
                }
                return null;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        public void Read()
        {
            this.Bindings = new BindingCollection();
            this.RehostList.Clear();
            this.ContainerUpdates.Clear();
            this.Receipts.Clear();
            if (!File.Exists(this.fileSpec))
            {
                return;
            }
            try
            {
                XElement root = XDocument.Load(this.fileSpec).Root;
                foreach (XElement b in root.Elements("Binding"))
                {
                    BindingInfo binding = ReadBinding(b);
                    binding.LoadedFromTransportFileName = this.fileSpec;
                    this.Bindings.Add(binding);
                }
                foreach (XElement r in root.Elements("Rehost"))
                {
                    BindingInfo binding = ReadBinding(r);
                    binding.LoadedFromTransportFileName = this.fileSpec;
                    string serial = (string)r.Attribute("Serial"), product = (string)r.Attribute("Product"), expiration = (string)r.Attribute("Expiration");
                    string version = (string)r.Attribute("Version"), productVersion = (string)r.Attribute("ProductVersion"), rehostSedbIds = (string)r.Attribute("RehostSedbIds");
                    int quantity = (int?)r.Attribute("Quantity") ?? 0;
                    uint sedbId = (uint?)r.Attribute("SedbId") ?? 0, activationSedbId = (uint?)r.Attribute("ActivationSedbId") ?? 0;
                    this.RehostList.Add(binding.IsCodeMeter
                        ? (RehostInfo)new RehostCm(serial, binding, product, quantity, quantity, expiration, version, productVersion, sedbId, rehostSedbIds, activationSedbId, binding.ComputerName, this)
                        : new RehostFnp(serial, binding, product, quantity, quantity, expiration, version, productVersion, sedbId, rehostSedbIds, activationSedbId, binding.ComputerName, this));
                }
                foreach (XElement u in root.Elements("Update"))
                {
                    var update = new ContainerUpdate((string)u.Attribute("BindingId"), (string)u.Attribute("BindingType"), (string)u.Attribute("FileName"), (string)u.Element("Data"), this);
                    update.Details.AddRange(u.Elements("Detail").Select(ReadDetail));
                    this.ContainerUpdates.Add(update);
                }
                foreach (XElement r in root.Elements("Receipt"))
                {
                    this.Receipts.Add(new ReceiptInfo((string)r.Attribute("BindingId"), r.Elements("Detail").Select(ReadDetail)));
                }
            }
            catch (Exception e)
            {
                throw new TransportFileException(string.Format("The transport file {0} cannot be read: {1}", this.fileSpec, e.Message), e);
            }
        }

        public void Write()
        {
            var root = new XElement("TransportFile");
            foreach (BindingInfo b in this.Bindings.DefaultEnumerator)
            {
                root.Add(WriteBinding(new XElement("Binding"), b));
            }
            foreach (RehostInfo r in this.RehostList)
            {
                root.Add(WriteBinding(new XElement("Rehost",
                    new XAttribute("Serial", r.SerialNumber ?? string.Empty), new XAttribute("Product", r.ProductName ?? string.Empty),
                    new XAttribute("Quantity", r.Quantity), new XAttribute("Expiration", r.Expiration.HasValue ? r.Expiration.Value.ToString("s", CultureInfo.InvariantCulture) : string.Empty),
                    new XAttribute("Version", r.Version ?? string.Empty), new XAttribute("ProductVersion", r.ProductVersion ?? string.Empty),
                    new XAttribute("SedbId", r.SedbId), new XAttribute("RehostSedbIds", r.RehostSebIds ?? string.Empty),
                    new XAttribute("ActivationSedbId", r.ActivationSedbId), new XAttribute("RehostCode", r.RehostCode ?? string.Empty)), r.Binding));
            }
            foreach (ContainerUpdate u in this.ContainerUpdates)
            {
                root.Add(new XElement("Update", new XAttribute("BindingId", u.BindingId ?? string.Empty), new XAttribute("BindingType", u.BindingTypeString ?? string.Empty),
                    new XAttribute("FileName", u.FileName ?? string.Empty), u.Details.Select(WriteDetail), new XElement("Data", u.Data ?? string.Empty)));
            }
            foreach (ReceiptInfo r in this.Receipts)
            {
                root.Add(new XElement("Receipt", new XAttribute("BindingId", r.BindingId ?? string.Empty), r.Details.Select(WriteDetail)));
            }
            try
            {
                new XDocument(root).Save(this.fileSpec);
            }
            catch (Exception e)
            {
                throw new TransportFileException(string.Format("The transport file {0} cannot be written: {1}", this.fileSpec, e.Message), e);
            }
        }

        public void Add(RehostInfo rehostInfo)
        {
            this.RehostList.Add(rehostInfo);
        }

        public void Add(ReceiptInfo receipt, BindingInfo sourceBinding)
        {
            this.Receipts.Add(receipt);
            this.Bindings.Add(sourceBinding);
        }

        public void RemoveBinding(string computerName, string hostID)
        {
            this.Bindings.RemoveAll(b => string.Equals(b.ComputerName, computerName, StringComparison.OrdinalIgnoreCase)
                                         && string.Equals(b.HostID, hostID, StringComparison.OrdinalIgnoreCase));
        }

        public void RemoveUpdate(string bindingID)
        {
            this.ContainerUpdates.RemoveAll(u => string.Equals(u.BindingId, bindingID, StringComparison.OrdinalIgnoreCase));
        }

        private static BindingInfo ReadBinding(XElement e)
        {
            var binding = BindingInfo.FromTypeString((string)e.Attribute("BindingType"), (string)e.Attribute("HostID"), (string)e.Attribute("Description"), (string)e.Attribute("Computer"));
            binding.Name = (string)e.Attribute("Name") ?? string.Empty;
            return binding;
        }

        private static XElement WriteBinding(XElement e, BindingInfo b)
        {
            if (b != null)
            {
                e.Add(new XAttribute("BindingType", b.BindingTypeString), new XAttribute("HostID", b.HostID), new XAttribute("Description", b.Description),
                      new XAttribute("Name", b.Name ?? string.Empty), new XAttribute("Computer", b.ComputerName));
            }
            return e;
        }

        private static ContainerUpdateDetail ReadDetail(XElement d)
        {
            return new ContainerUpdateDetail
            {
                SerialNumber = (string)d.Attribute("Serial"),
                ProductName = (string)d.Attribute("Product"),
                Quantity = (int?)d.Attribute("Quantity") ?? 0,
                Expiration = (DateTime?)d.Attribute("Expiration"),
                Version = (string)d.Attribute("Version"),
                ProductVersion = (string)d.Attribute("ProductVersion"),
                SedbId = (uint?)d.Attribute("SedbId") ?? 0,
                RehostSedbIds = (string)d.Attribute("RehostSedbIds"),
                ActivationSedbId = (uint?)d.Attribute("ActivationSedbId") ?? 0,
            };
        }

        private static XElement WriteDetail(ContainerUpdateDetail d)
        {
            var e = new XElement("Detail", new XAttribute("Serial", d.SerialNumber ?? string.Empty), new XAttribute("Product", d.ProductName ?? string.Empty),
                new XAttribute("Quantity", d.Quantity), new XAttribute("Version", d.Version ?? string.Empty), new XAttribute("ProductVersion", d.ProductVersion ?? string.Empty),
                new XAttribute("SedbId", d.SedbId), new XAttribute("RehostSedbIds", d.RehostSedbIds ?? string.Empty), new XAttribute("ActivationSedbId", d.ActivationSedbId));
            if (d.Expiration.HasValue)
            {
                e.Add(new XAttribute("Expiration", d.Expiration.Value));
            }
            return e;
        }
    }
}
