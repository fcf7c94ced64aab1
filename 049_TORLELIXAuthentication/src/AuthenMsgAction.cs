/*
 * Runs the device authentication exchange as an online action. GetServiceCmds builds a Client
 * First and a Client Final command for the configured object's class and instance. Execute sends
 * both through a CIPAuthConnWrapper bound to the authenticator. The commands carry no data of
 * their own: the wrapper asks the authenticator for each request payload and hands each response
 * back to it. The authenticator therefore decides what each step actually sends.
 */
using System.Collections.Generic;
using TORLELIX.CIPProtocols;
using TORLELIX.CIPProtocols.OnlineAction;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.Authentication
{
    /// <summary>
    /// AuthenMsgAction.
    /// </summary>
    public class AuthenMsgAction : OnlineAction
    {
        /// <summary>
        /// Supplies and receives the payloads of both commands; when null, the wrapper falls back
        /// to its base packet handling.
        /// </summary>
        private IAuthenticator authenticator_;

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenMsgAction" /> class.
        /// </summary>
        /// <param name="authenticator">The authenticator.</param>
        /// <param name="session">The session.</param>
        /// <param name="obj">The object.</param>
        public AuthenMsgAction(IAuthenticator authenticator, IOnlineSession session, IConfigObject obj)
            : base(session, obj)
        {
            authenticator_ = authenticator;
        }

        /// <summary>
        /// Gets the service commands.
        /// </summary>
        /// <returns>List.</returns>
        public override List<ICIPServiceCommand> GetServiceCmds()
        {
            List<ICIPServiceCommand> cmdList = new List<ICIPServiceCommand>();
            // Without a ConfigObj an empty list is returned.
            if (ConfigObj != null)
            {
                // Both commands have null payload arguments and identical numeric parameters and
                // differ only by name. The authenticator sends ClientFirst until a server first
                // response is stored and ClientFinal after that, so these two must be added in
                // this order.
                CIPServiceCommand clientFirstCmd = new CIPServiceCommand("Client First", 
                    75, 
                    ConfigObj.ClassCode, 
                    ConfigObj.InstanceID, 
                    65535, 
                    null, 
                    null);
                cmdList.Add(clientFirstCmd);

                CIPServiceCommand clientFinalCmd = new CIPServiceCommand("Client Final",
                    75,
                    ConfigObj.ClassCode,
                    ConfigObj.InstanceID,
                    65535,
                    null,
                    null);
                cmdList.Add(clientFinalCmd);
            }

            return cmdList;
        }

        /// <summary>
        /// Executes this action.
        /// </summary>
        /// <returns>Execution status.</returns>
        public override int Execute()
        {
            // A new wrapper is built on every call, but its static semaphore still keeps this
            // action from overlapping any other authentication or password-setting exchange.
            IConnectionWrapper connWrapper = new CIPAuthConnWrapper(authenticator_, this);
            return connWrapper.ExecuteAction();
        }
    }
}
