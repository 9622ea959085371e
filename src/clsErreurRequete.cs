using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Galdator.WCF
{
    /// <summary>
    /// Answers HTTP 400 with no body to a request the service cannot read (a body that is not JSON,
    /// or JSON that does not bind): Mono's WCF cannot write the fault it builds for it, and that
    /// stops the host. Named beside webHttp in the "web" endpoint behavior of Web.config.
    /// </summary>
    public class clsErreurRequete : BehaviorExtensionElement, IEndpointBehavior, IErrorHandler
    {
        public override Type BehaviorType
        {
            get { return typeof(clsErreurRequete); }
        }

        protected override object CreateBehavior()
        {
            return new clsErreurRequete();
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            endpointDispatcher.ChannelDispatcher.ErrorHandlers.Add(this);
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        public bool HandleError(Exception error)
        {
            return false;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            // An unknown address keeps the 404 that webHttp's own handler gives it.
            if (error is EndpointNotFoundException) return;
            // A message with no body, as Mono's WebHttpErrorHandler gives for an unknown address.
            fault = Message.CreateMessage(version, null);
            HttpResponseMessageProperty vReponse = new HttpResponseMessageProperty();
            vReponse.StatusCode = HttpStatusCode.BadRequest;
            fault.Properties.Add(HttpResponseMessageProperty.Name, vReponse);
        }
    }
}
