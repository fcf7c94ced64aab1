// Stand-in for the activation core library (TorvaZa.FactoryTalk.FTACore), the client of the licence
// runtimes (FlexNet, CodeMeter) and of the activation web service, which is not in this tree. Its
// types hold only the members that the activation tools call, written from those callers. No
// licence runtime is behind it: it finds no activation, binding, feature or server, and every
// licence operation is refused; web-service calls go to the web service stand-in, which refuses
// every serial number.
using System.Collections.Generic;

namespace TorvaZa.FactoryTalk.FTACore
{
    /// <summary>
    /// Outcome of an activation request. Insufficient means the web service knows the serial
    /// number and has activations left to fetch; Success means they were fetched.
    /// </summary>
    public enum eActReqSuccess
    {
        Unknown = 0,
        Success = 1,
        Failure = 2,
        Insufficient = 3,
    }

    /// <summary>
    /// Technologies a product version can be activated with.
    /// </summary>
    [System.Flags]
    public enum TechSupportedFlags
    {
        None = 0,
        FlexNet = 1,
        CmDongle = 2,
        SmartDongle = 4,
        CodeMeter = 8,
    }

    /// <summary>
    /// One version of a product that a serial number covers, as the activation web service lists it.
    /// </summary>
    public class ProductVersionItem
    {
        public ProductVersionItem(string productVersion)
        {
            this.ProductVersion = productVersion;
        }

        public ProductVersionItem(string productVersion, TechSupportedFlags techSupported)
            : this(productVersion)
        {
            this.TechSupported = techSupported;
        }

        public string ProductVersion { get; private set; }

        public TechSupportedFlags TechSupported { get; set; }

        public override string ToString()
        {
            return this.ProductVersion;
        }
    }

    /// <summary>
    /// Whether the web service acknowledged the files it sent.
    /// </summary>
    public class AcknowledgeStatus
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// A serial number and product key to query or fetch activations for, and what the web service
    /// answered.
    /// </summary>
    public class ActRequest
    {
        public string serial = string.Empty;
        public string productKey = string.Empty;
        public string productDesc = string.Empty;
        public int numberRequest;
        public eActReqSuccess success = eActReqSuccess.Unknown;
        public string queryErrorMessage = string.Empty;
        public AcknowledgeStatus acknowledgeStatus = new AcknowledgeStatus();

        public ActRequest()
        {
        }

        public ActRequest(string serial, string productKey, BindingInfo hostID)
        {
            this.serial = serial ?? string.Empty;
            this.productKey = productKey ?? string.Empty;
            this.HostID = hostID;
            this.numberRequest = 1;
        }

        /// <summary>
        /// A request that names no binding yet, such as a query of the versions a serial number covers.
        /// </summary>
        public ActRequest(string serial, string productKey, string hostID)
            : this(serial, productKey, (BindingInfo)null)
        {
        }

        public BindingInfo HostID { get; set; }

        /// <summary>
        /// Folder the fetched activation files go to; null for a dongle written directly.
        /// </summary>
        public string Destination { get; set; }

        public ProductVersionItem SelectedProductVersionItem { get; set; }

        /// <summary>
        /// Versions the serial number covers, filled by a query.
        /// </summary>
        public List<ProductVersionItem> ProductVersionItems { get; set; }
    }

    public class ActRequestList : List<ActRequest>
    {
    }
}
