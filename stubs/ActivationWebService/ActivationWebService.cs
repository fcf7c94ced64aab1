// Stand-in for the vendor's activation web service, the server that the client contracts of
// Fenlevio.LicensingWcf.Gateways (IActivationService, IServerInfoService) talk to. That server and
// its database of serial numbers are not rebuilt: this one answers in-process, is always reachable,
// checks the form of each serial number and product key as a server would, and then refuses every
// record, since it knows no serial number. It never activates, rehosts or sends a licence. The
// texts and the checks are this stand-in's own.
using System;
using System.Collections.Generic;
using System.Xml;
using Fenlevio.LicensingWcf.Gateways;

namespace ActivationWebService
{
    public class ActivationWebServiceStandIn : IActivationService, IServerInfoService
    {
        public const string Version = "1.0";
        public const int SerialNumberLength = 10;
        public const int ProductKeyLength = 10;

        /// <summary>
        /// Why a record with this serial number and product key is refused.
        /// </summary>
        public static RecordStatusCode Refusal(string serialNumber, string productKey)
        {
            serialNumber = (serialNumber ?? string.Empty).Trim();
            productKey = (productKey ?? string.Empty).Replace("-", string.Empty).Trim();
            if (serialNumber.Length == 0)
                return RecordStatusCode.SerialNumberNeeded;
            if (serialNumber.Length < SerialNumberLength)
                return RecordStatusCode.SerialNumberLengthTooShort;
            if (serialNumber.Length > SerialNumberLength)
                return RecordStatusCode.SerialNumberLengthTooLong;
            if (productKey.Length == 0)
                return RecordStatusCode.ProductKeyNeeded;
            if (productKey.Length < ProductKeyLength)
                return RecordStatusCode.ProductKeyLengthTooShort;
            if (productKey.Length > ProductKeyLength)
                return RecordStatusCode.ProductKeyLengthTooLong;
            return RecordStatusCode.SerialNumAndOrProdKeyNotInDb;
        }

        public static string Text(RecordStatusCode code)
        {
            switch (code)
            {
                case RecordStatusCode.SerialNumberNeeded: return "A serial number is needed.";
                case RecordStatusCode.SerialNumberLengthTooShort: return "The serial number is too short.";
                case RecordStatusCode.SerialNumberLengthTooLong: return "The serial number is too long.";
                case RecordStatusCode.ProductKeyNeeded: return "A product key is needed.";
                case RecordStatusCode.ProductKeyLengthTooShort: return "The product key is too short.";
                case RecordStatusCode.ProductKeyLengthTooLong: return "The product key is too long.";
                case RecordStatusCode.SerialNumAndOrProdKeyNotInDb: return "The serial number and product key are not known to the activation service.";
                default: return "The activation service refused the request.";
            }
        }

        public QueryResponse Query(QueryRequest queryRequest)
        {
            var response = new QueryResponse { ResponseVersion = Version };
            response.ResponseStatus = new QueryResponseStatus { Code = ResponseStatusCode.DataErrors.ToString(), Text = "No record was found." };
            foreach (QueryRequestRecord record in queryRequest.QueryRequestRecords)
            {
                RecordStatusCode code = Refusal(record.SerialNumber, record.ProductKey);
                var answer = new QueryResponseRecord { RecordId = record.RecordId };
                answer.RecordStatus = new QueryResponseRecordStatus { Code = code.ToString(), Text = Text(code) };
                response.QueryResponseRecords.Add(answer);
            }
            return response;
        }

        public ActivateResponse Activation(ActivateRequest activateRequest)
        {
            var response = new ActivateResponse { ResponseVersion = Version };
            response.ResponseStatus = new ActivateResponseStatus { Code = ResponseStatusCode.DataErrors.ToString(), Text = "No activation was made." };
            foreach (ActivateRequestRecord record in activateRequest.ActivateRequestRecords)
            {
                RecordStatusCode code = Refusal(record.SerialNumber, record.ProductKey);
                var answer = new ActivateResponseRecord { RecordId = record.RecordId, SerialNumber = record.SerialNumber };
                answer.RecordStatus = new ActivateResponseRecordStatus { Code = code.ToString(), Text = Text(code) };
                response.ActivateResponseRecords.Add(answer);
            }
            return response;
        }

        public AcknowledgeResponse Acknowledge(AcknowledgeRequest acknowledgeRequest)
        {
            return new AcknowledgeResponse { ResponseVersion = Version };
        }

        public RehostResponse Rehost(RehostRequest rehostRequest)
        {
            var response = new RehostResponse { ResponseVersion = Version };
            response.ResponseStatus = new RehostResponseStatus { Code = ResponseStatusCode.DataErrors.ToString(), Text = Text(RecordStatusCode.SerialNumberNotFoundInDb) };
            return response;
        }

        public RehostConfirmationResponse RehostConfirmation(RehostConfirmationRequest rehostConfirmationRequest)
        {
            return new RehostConfirmationResponse { ResponseVersion = Version };
        }

        public FetchLicenseFileResponse FetchLicenseFile(FetchLicenseFileRequest fetchLicenseFileRequest)
        {
            return new FetchLicenseFileResponse { ResponseVersion = Version };
        }

        public FetchLicenseInformationFileResponse FetchLicenseInformationFile(FetchLicenseInformationFileRequest fetchLicenseInformationFileRequest)
        {
            return new FetchLicenseInformationFileResponse { ResponseVersion = Version };
        }

        public RefreshableResponse Refreshable(RefreshableRequest refreshableRequest)
        {
            return new RefreshableResponse { ResponseVersion = Version };
        }

        public RefreshResponse Refresh(RefreshRequest refreshRequest)
        {
            return new RefreshResponse { ResponseVersion = Version };
        }

        public RefreshConfirmationResponse RefreshConfirmation(RefreshConfirmationRequest refreshConfirmationRequest)
        {
            return new RefreshConfirmationResponse { ResponseVersion = Version };
        }

        /// <summary>
        /// Raw XML exchanges get an empty answer of the same element name.
        /// </summary>
        public XmlElement Exchange(XmlElement xmlEle)
        {
            return new XmlDocument().CreateElement(xmlEle == null ? "Exchange" : xmlEle.Name);
        }

        public XmlElement GetFeatureMap(XmlElement xmlEle)
        {
            return new XmlDocument().CreateElement("FeatureMap");
        }

        public ServerInfo GetServerInfo()
        {
            return new ServerInfo { Version = Version, DateTime = DateTime.Now };
        }

        public IsAvailableResponse IsAvailable(IsAvailableRequest isAvailableRequest)
        {
            return new IsAvailableResponse { ResponseVersion = Version, ServerTime = DateTime.Now, IsAvailable = true };
        }
    }
}
