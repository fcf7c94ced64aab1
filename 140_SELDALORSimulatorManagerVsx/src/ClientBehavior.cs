/*
 * Adds a SOAP header carrying the caller's process id to every request sent through a WCF client
 * endpoint that uses this behavior. As a BehaviorExtensionElement it can be named in WCF
 * configuration, where CreateBehavior supplies a fresh instance. ApplyClientBehavior then
 * registers the inspector, whose BeforeSendRequest adds the header and prints the message before
 * it goes out. The other endpoint hooks do nothing.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace SELDALOR.SimulatorManager.Vsx
{
    internal class ClientBehavior : BehaviorExtensionElement, IEndpointBehavior
    {
        public override Type BehaviorType
        {
            get { return typeof (ClientBehavior); }
        }

        protected override object CreateBehavior()
        {
            return new ClientBehavior();
        }
        // IEndpointBehavior Members

        public void AddBindingParameters(ServiceEndpoint endpoint,
            BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint,
            ClientRuntime clientRuntime)
        {
            // Only the client runtime receives the inspector; dispatcher-side behavior is left
            // unchanged.
            clientRuntime.MessageInspectors.Add(new ClientInterpector());
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint,
            EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }

    internal class ClientInterpector : IClientMessageInspector
    {
        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }

        public object BeforeSendRequest(ref Message request,
            IClientChannel channel)
        {
            // The header is named "Key" in namespace "AuthHeader"; its value is the decimal
            // process id, e.g. process 4120 gives "4120".
            var replaceString = MessageHeader.CreateHeader("Key", "AuthHeader",
                Process.GetCurrentProcess().Id.ToString());
            request.Headers.Add(replaceString);
            Console.WriteLine(request);
            // Null correlation state is passed to AfterReceiveReply, which ignores it.
            return null;
        }
    }
}
