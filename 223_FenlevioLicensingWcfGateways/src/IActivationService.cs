/*
 * Declares the WCF activation contract: typed request/response operations for the query, activate,
 * acknowledge and rehost flows and for the refresh flow, plus two operations that take and return
 * untyped XmlElement payloads. Each method marked OperationContract is exposed under its own
 * method name within the contract named by the ServiceContract attribute.
 */
using System.ServiceModel;
using System.Xml;

namespace Fenlevio.LicensingWcf.Gateways
{
   /// <summary>
   /// Clients match on this Name and Namespace, so changing either changes the published contract
   /// and breaks existing callers.
   /// </summary>
   [ServiceContract(Name = "ActivationService", Namespace = "Fenlevio.LicensingWcf.Gateways.IActivationService")]
   public interface IActivationService
   {
      #region OldActivationContract

      [OperationContract]
      QueryResponse Query(QueryRequest queryRequest);

      [OperationContract]
      ActivateResponse Activation(ActivateRequest activateRequest);

      [OperationContract]
      AcknowledgeResponse Acknowledge(AcknowledgeRequest acknowledgeRequest);

      [OperationContract]
      RehostResponse Rehost(RehostRequest rehostRequest);

      [OperationContract]
      RehostConfirmationResponse RehostConfirmation(RehostConfirmationRequest rehostConfirmationRequest);

      #endregion OldActivationContract

      #region RefreshActivationContract

      [OperationContract]
      FetchLicenseFileResponse FetchLicenseFile(FetchLicenseFileRequest fetchLicenseFileRequest);

      [OperationContract]
      FetchLicenseInformationFileResponse FetchLicenseInformationFile(FetchLicenseInformationFileRequest fetchLicenseInformationFileRequest);

      [OperationContract]
      RefreshableResponse Refreshable(RefreshableRequest refreshableRequest);

      [OperationContract]
      RefreshResponse Refresh(RefreshRequest refreshRequest);

      [OperationContract]
      RefreshConfirmationResponse RefreshConfirmation(RefreshConfirmationRequest refreshConfirmationRequest);

      #endregion RefreshActivationContract

      #region LicensingManagerGateway

      /// <summary>
      /// The contract does not describe this XmlElement payload's shape, so callers and service
      /// must agree on it outside the contract.
      /// </summary>
      [OperationContract]
      XmlElement Exchange(XmlElement xmlEle);

      #endregion LicensingManagerGateway

      #region FeatureMapGateway

      [OperationContract]
      XmlElement GetFeatureMap(XmlElement xmlEle);

      #endregion FeatureMapGateway
   }
}
