using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Fenlevio.LicensingWcf.Gateways
{
    // Messages of the refresh-activation operations of IActivationService. Like the other request
    // and response classes, each carries the version of its message layout; nothing here reads more.

    [XmlType(AnonymousType = true), DataContract(Name = "FetchLicenseFileRequest")]
    public class FetchLicenseFileRequest
    {
        [XmlElement(Order = 0), DataMember]
        public string RequestVersion { get; set; }
    }

    [XmlType(AnonymousType = true), DataContract(Name = "FetchLicenseFileResponse")]
    public class FetchLicenseFileResponse
    {
        [XmlElement(Order = 0), DataMember]
        public string ResponseVersion { get; set; }
    }

    [XmlType(AnonymousType = true), DataContract(Name = "FetchLicenseInformationFileRequest")]
    public class FetchLicenseInformationFileRequest
    {
        [XmlElement(Order = 0), DataMember]
        public string RequestVersion { get; set; }
    }

    [XmlType(AnonymousType = true), DataContract(Name = "FetchLicenseInformationFileResponse")]
    public class FetchLicenseInformationFileResponse
    {
        [XmlElement(Order = 0), DataMember]
        public string ResponseVersion { get; set; }
    }

    [XmlType(AnonymousType = true), DataContract(Name = "RefreshableRequest")]
    public class RefreshableRequest
    {
        [XmlElement(Order = 0), DataMember]
        public string RequestVersion { get; set; }
    }

    [XmlType(AnonymousType = true), DataContract(Name = "RefreshableResponse")]
    public class RefreshableResponse
    {
        [XmlElement(Order = 0), DataMember]
        public string ResponseVersion { get; set; }
    }

    [XmlType(AnonymousType = true), DataContract(Name = "RefreshRequest")]
    public class RefreshRequest
    {
        [XmlElement(Order = 0), DataMember]
        public string RequestVersion { get; set; }
    }

    [XmlType(AnonymousType = true), DataContract(Name = "RefreshResponse")]
    public class RefreshResponse
    {
        [XmlElement(Order = 0), DataMember]
        public string ResponseVersion { get; set; }
    }

    [XmlType(AnonymousType = true), DataContract(Name = "RefreshConfirmationRequest")]
    public class RefreshConfirmationRequest
    {
        [XmlElement(Order = 0), DataMember]
        public string RequestVersion { get; set; }
    }

    [XmlType(AnonymousType = true), DataContract(Name = "RefreshConfirmationResponse")]
    public class RefreshConfirmationResponse
    {
        [XmlElement(Order = 0), DataMember]
        public string ResponseVersion { get; set; }
    }
}
