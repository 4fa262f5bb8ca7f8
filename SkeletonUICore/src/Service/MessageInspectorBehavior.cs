/*
 * Hooks a client message inspector into WCF endpoints so that each outgoing request and incoming
 * reply is raised as an event carrying the message. MessageInspectorBehavior creates one
 * MessageInspector in its constructor. When WCF applies the behavior to a client endpoint, it adds
 * that same inspector to the client runtime. The dispatch, binding-parameter and validation hooks
 * do nothing. The inspector's BeforeSendRequest and AfterReceiveReply pass the message to
 * SendingMessage and ReceivingMessage subscribers, wrapped in PostMessageEventArgs.
 */
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;

namespace Skeleton.Service {
    /// <summary>
    /// Chování
    /// </summary>
    public class MessageInspectorBehavior : System.ServiceModel.Description.IEndpointBehavior {
        /// <summary>
        /// Inspektor
        /// </summary>
        public MessageInspector MessageInspector;
        /// <summary>
        /// Because one inspector is shared, subscribing to its events once is enough to observe
        /// every endpoint that uses this behavior.
        /// </summary>
        public MessageInspectorBehavior() {
            //create our inspector that will be used for all endpoints
            MessageInspector = new MessageInspector();
        }
        public void AddBindingParameters(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters) {
        }
        public void ApplyClientBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime) {
            //add the inspector to the client's inspector collection
            clientRuntime.MessageInspectors.Add(MessageInspector);
        }
        public void ApplyDispatchBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher) {
        }
        public void Validate(System.ServiceModel.Description.ServiceEndpoint endpoint) {
        }
    }

    public class MessageInspector : IClientMessageInspector {
        public event PostMessageEventHandler SendingMessage;
        public event PostMessageEventHandler ReceivingMessage;
        public void AfterReceiveReply(ref System.ServiceModel.Channels.Message reply, object correlationState) {
            OnReceivingMessage(reply);
        }
        /// <summary>
        /// The returned value is the correlation state that WCF hands back to AfterReceiveReply;
        /// null is returned because the reply handler does not use it.
        /// </summary>
        public object BeforeSendRequest(ref System.ServiceModel.Channels.Message request, System.ServiceModel.IClientChannel channel) {
            OnSendingMessage(request);
            return null;
        }
        private void OnSendingMessage(Message message) {
            // Raising is skipped when nobody has subscribed.
            if (SendingMessage != null) {
                SendingMessage(this, new PostMessageEventArgs(message));
            }
        }
        private void OnReceivingMessage(Message message) {
            if (ReceivingMessage != null) {
                ReceivingMessage(this, new PostMessageEventArgs(message));
            }
        }
    }

    /// <summary>
    /// Argument
    /// </summary>
    public sealed class PostMessageEventArgs {
        public PostMessageEventArgs(Message message) {
            Message = message;
        }
        /// <summary>
        /// Zpráva
        /// </summary>
        public Message Message {
            get;
            private set;
        }
    }
}
