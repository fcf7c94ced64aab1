// Stand-in for the activation core library (TorvaZa.FactoryTalk.FTACore), the client of the licence
// runtimes (FlexNet, CodeMeter) and of the activation web service, which is not in this tree. Its
// types hold only the members that the activation tools call, written from those callers. No
// licence runtime is behind it: it finds no activation, binding, feature or server, and every
// licence operation is refused; web-service calls go to the web service stand-in, which refuses
// every serial number.
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaZa.FactoryTalk.FTACore
{
    /// <summary>
    /// Kind of host an activation is bound to. The client reads some of them by number: 3 a FlexNet
    /// dongle, 5 a CodeMeter dongle, 6 a CodeMeter dongle with storage, 7 this computer.
    /// </summary>
    public enum BindingTypeCode
    {
        Unknown = 0,
        Ethernet = 1,
        DiskSerial = 2,
        FlexNetDongle = 3,
        Pool = 4,
        CmDongle = 5,
        SmartDongle = 6,
        Local = 7,
        LocalHostBinding = 8,
    }

    /// <summary>
    /// A host (computer, dongle or licence container) that activations can be bound to. A binding of
    /// this computer may stand for both technologies: AsFlexNet and AsCodeMeter give its parts.
    /// </summary>
    public class BindingInfo
    {
        private const string CodeMeterPrefix = "CM";

        public BindingInfo(BindingTypeCode bindingType, string hostID, string description, string computerName, bool codeMeter)
        {
            this.BindingType = bindingType;
            this.HostID = hostID ?? string.Empty;
            this.Description = description ?? string.Empty;
            this.ComputerName = computerName ?? string.Empty;
            this.Name = string.Empty;
            this.IsCodeMeter = codeMeter;
        }

        /// <summary>
        /// A binding made of a FlexNet part and a CodeMeter part of the same host.
        /// </summary>
        public BindingInfo(BindingInfo flexNetPart, BindingInfo codeMeterPart)
            : this(flexNetPart.BindingType, flexNetPart.HostID, flexNetPart.Description, flexNetPart.ComputerName, false)
        {
            this.codeMeterPart = codeMeterPart;
        }

        private BindingInfo codeMeterPart;

        public BindingTypeCode BindingType { get; private set; }
        public string HostID { get; private set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public string ComputerName { get; private set; }
        public bool IsCodeMeter { get; private set; }

        /// <summary>
        /// True for a host of this computer, false for one read from a transport file.
        /// </summary>
        public bool IsLocal { get { return this.LoadedFromTransportFileName == null; } }

        /// <summary>
        /// Transport file this binding was read from; null for this computer's own bindings.
        /// </summary>
        public string LoadedFromTransportFileName { get; set; }

        public BindingDestinationSelector DestinationSelector { get; set; }

        public BindingInfo AsCodeMeter { get { return this.IsCodeMeter ? this : this.codeMeterPart; } }

        public BindingInfo AsFlexNet { get { return this.IsCodeMeter ? null : this; } }

        /// <summary>
        /// Host ID as the technology itself writes it (CodeMeter ids carry no prefix).
        /// </summary>
        public string TechSpecificHostID { get { return this.HostID; } }

        /// <summary>
        /// Type as written in transport files, e.g. "CMLocal" or "FNPEthernet".
        /// </summary>
        public string BindingTypeString
        {
            get { return (this.IsCodeMeter ? CodeMeterPrefix : "FNP") + this.BindingType; }
        }

        public static bool IsCodeMeterBindingByTypeCodeString(string typeString)
        {
            return typeString != null && typeString.StartsWith(CodeMeterPrefix, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsFlexBindingByTypeCodeString(string typeString)
        {
            return typeString != null && typeString.StartsWith("FNP", StringComparison.OrdinalIgnoreCase);
        }

        public static BindingInfo FromTypeString(string typeString, string hostID, string description, string computerName)
        {
            bool codeMeter = IsCodeMeterBindingByTypeCodeString(typeString);
            BindingTypeCode code;
            int prefix = codeMeter ? CodeMeterPrefix.Length : 3;
            Enum.TryParse(typeString == null || typeString.Length < prefix ? string.Empty : typeString.Substring(prefix), out code);
            return new BindingInfo(code, hostID, description, computerName, codeMeter);
        }

        public bool IsDuplicateOf(BindingInfo other)
        {
            return other != null && this.IsDuplicateOf(other.HostID) && this.IsCodeMeter == other.IsCodeMeter
                && string.Equals(this.ComputerName, other.ComputerName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Matches a host ID or the text shown for this binding, ignoring case.
        /// </summary>
        public bool IsDuplicateOf(string bindingText)
        {
            return string.Equals(this.HostID, bindingText, StringComparison.OrdinalIgnoreCase)
                || string.Equals(this.ToString(), bindingText, StringComparison.OrdinalIgnoreCase);
        }

        public bool BindingSupportsProductVersionTechnology(TechSupportedFlags techSupported)
        {
            switch (this.BindingType)
            {
                case BindingTypeCode.FlexNetDongle:
                    return techSupported.HasFlag(TechSupportedFlags.FlexNet);
                case BindingTypeCode.CmDongle:
                    return techSupported.HasFlag(TechSupportedFlags.CmDongle);
                case BindingTypeCode.SmartDongle:
                    return techSupported.HasFlag(TechSupportedFlags.SmartDongle);
                default:
                    return (this.AsFlexNet != null && techSupported.HasFlag(TechSupportedFlags.FlexNet))
                        || (this.AsCodeMeter != null && techSupported.HasFlag(TechSupportedFlags.CodeMeter));
            }
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(this.Description) ? this.HostID : this.Description;
        }
    }

    /// <summary>
    /// The bindings of a computer or of a transport file.
    /// </summary>
    public class BindingCollection
    {
        private readonly List<BindingInfo> bindings = new List<BindingInfo>();

        public void Add(BindingInfo binding)
        {
            if (binding != null && !this.bindings.Any(b => b.IsDuplicateOf(binding)))
            {
                this.bindings.Add(binding);
            }
        }

        public int RemoveAll(Predicate<BindingInfo> match)
        {
            return this.bindings.RemoveAll(match);
        }

        public int Count { get { return this.bindings.Count; } }

        /// <summary>
        /// The bindings as added.
        /// </summary>
        public IEnumerable<BindingInfo> DefaultEnumerator { get { return this.bindings.ToList(); } }

        /// <summary>
        /// The bindings and the CodeMeter parts of composite ones.
        /// </summary>
        public IEnumerable<BindingInfo> EverythingEnumerator
        {
            get
            {
                foreach (BindingInfo b in this.bindings.ToList())
                {
                    yield return b;
                    if (!b.IsCodeMeter && b.AsCodeMeter != null)
                    {
                        yield return b.AsCodeMeter;
                    }
                }
            }
        }

        public IEnumerable<BindingInfo> CodeMeterEnumerator
        {
            get { return this.EverythingEnumerator.Where(b => b.IsCodeMeter); }
        }

        /// <summary>
        /// CodeMeter hosts that activations are bound to, one a binding.
        /// </summary>
        public IEnumerable<BindingInfo> CmByBindingEnumerator
        {
            get { return this.CodeMeterEnumerator; }
        }

        public IEnumerable<BindingInfo> FlexNetEnumeratorWithEthernet
        {
            get { return this.bindings.Where(b => b.AsFlexNet != null).ToList(); }
        }

        public static BindingInfo Find(IEnumerable<BindingInfo> bindings, Func<BindingInfo, bool> match)
        {
            return bindings.FirstOrDefault(match);
        }
    }

    /// <summary>
    /// A drive or folder that activation files for a binding can be written to.
    /// </summary>
    public class BindingDestination
    {
        public BindingDestination(string driveLetter, string path, string description)
        {
            this.DriveLetter = driveLetter;
            this.Path = path;
            this.Description = description;
        }

        public string DriveLetter { get; private set; }
        public string Path { get; private set; }
        public string Description { get; private set; }

        public override string ToString()
        {
            return this.Description;
        }
    }

    /// <summary>
    /// Chooses where the files of a binding may go: the destinations that pass the filter, the
    /// first of them by default, and a choice only when more than one passes.
    /// </summary>
    public class BindingDestinationSelector
    {
        private readonly Func<BindingDestination, bool> accepts;

        public BindingDestinationSelector(Func<BindingDestination, bool> accepts)
        {
            this.accepts = accepts ?? (d => true);
        }

        public IList<BindingDestination> Filter(IList<BindingDestination> destinations)
        {
            return destinations.Where(this.accepts).ToList();
        }

        public BindingDestination SelectDefault(IList<BindingDestination> destinations)
        {
            return destinations.FirstOrDefault();
        }

        public bool CanChangeDefault(IList<BindingDestination> destinations)
        {
            return destinations.Count > 1;
        }
    }
}
