/*
 * Declares a WCF contract with two operations: one returns server information and takes no input,
 * and the other answers an availability request.
 */
using System.ServiceModel;

namespace Fenlevio.LicensingWcf.Gateways
{
   [ServiceContract(Name = "ServerInfoService", Namespace = "Fenlevio.LicensingWcf.Gateways.IServerInfoService")]
   public interface IServerInfoService
   {
      [OperationContract]
      ServerInfo GetServerInfo();

      [OperationContract]
      IsAvailableResponse IsAvailable(IsAvailableRequest isAvailableRequest);
   }
}
