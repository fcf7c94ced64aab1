/*
 * Carries the identity of the requesting machine inside ActivateRequest: QualifiedDomainName,
 * UserName, IpAddress and ActivationManagerVersion, all plain strings written as child elements in
 * the sequence set by their Order values.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ActivateRequestComputerId")]
    public class ActivateRequestComputerId
    {
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string QualifiedDomainName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IpAddress { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ActivationManagerVersion { get; set; }

        /// <summary>
        /// Sets nothing, so every property starts null, and XmlSerializer omits a null string
        /// element when writing.
        /// </summary>
        public ActivateRequestComputerId()
        {
        }
    }

}
