/*
 * Sends requests to the Skeleton service asynchronously and routes each reply to its caller's
 * callback. The Request overloads serialize any data, and InternalRequest wraps it in an envelope
 * together with the current session, the compression flag and an optional trace. The caller's
 * callback is stored under a fresh Guid token, which travels as the async user state. On
 * completion, failures are turned into error envelopes, Replying and Error are raised, and the
 * token's entry is removed and invoked. The WCF client is created lazily, and its message
 * inspector events are re-raised by this proxy.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Skeleton.Contracts;
using Skeleton.Service.Tracing;

namespace Skeleton.Service {

    /// <summary>
    /// Skeleton service klient
    /// </summary>
    public sealed class SkeletonClientProxy {
        /// <summary>
        /// Created on the first ServiceClient access and reused for every later request.
        /// </summary>
        private SkeletonClient _client;
        /// <summary>
        /// Pairs the caller's callback with the wrapper that builds the matching argument type, so
        /// plain and typed callbacks share one dictionary.
        /// </summary>
        private struct CallbackStruct {
            public InternalRequestCompleteDelegate internalCallback;
            public Delegate callback;
        }
        private Dictionary<Guid, CallbackStruct> _callbacks = new Dictionary<Guid, CallbackStruct>();
        public SkeletonClientProxy() {
            // Tracing is off and compression on unless the caller changes them.
            Trace = false;
            CompressData = true;
        }
        private SkeletonClient CreateClient() {
            // Inspector events are forwarded as this proxy's SendingMessage and ReceivingMessage.
            var behavior = new MessageInspectorBehavior();
            behavior.MessageInspector.SendingMessage += new PostMessageEventHandler(MessageInspector_SendingMessage);
            behavior.MessageInspector.ReceivingMessage += new PostMessageEventHandler(MessageInspector_ReceivingMessage);
            var client = new SkeletonClient();
            client.Endpoint.Behaviors.Add(behavior);
            // One completion handler serves every request; the token in UserState selects the
            // callback.
            client.RequestCompleted += new EventHandler<RequestCompletedEventArgs>(serviceClient_RequestCompleted);
            return client;
        }
        public SkeletonClient ServiceClient {
            get {
                if (_client == null) {
                    _client = CreateClient();
                }
                return _client;
            }
        }


        void MessageInspector_ReceivingMessage(object sender, PostMessageEventArgs e) {
            OnReceivingMessage(e);
        }
        void MessageInspector_SendingMessage(object sender, PostMessageEventArgs e) {
            OnSendingMessage(e);
        }

        /// <summary>
        /// Provede vytvoření požadavku a jeho asynchronní odeslání na server
        /// </summary>
        /// <param name="path">Cesta požadavku</param>
        /// <param name="data">Parametr</param>
        /// <param name="callback">Objekt zpracovávající odezvu serveru</param>
        public void Request(string path, string data, RequestCallback callback) {
            // The session is read at call time, so each request carries the session current at
            // that moment.
            InternalRequest(path, SkeletonEnvironment.Context.Session, data, callback, InternalRequestComplete);
        }
        /// <summary>
        /// Provede vytvoření požadavku a jeho asynchronní odeslání na server
        /// </summary>
        /// <typeparam name="T">Návratový typ</typeparam>
        /// <param name="path">Cesta požadavku</param>
        /// <param name="callback">Objekt zpracovávající odezvu serveru</param>
        public void Request<T>(string path, RequestCallback<T> callback) {
            Request(path, null, callback);
        }
        /// <summary>
        /// Provede vytvoření požadavku a jeho asynchronní odeslání na server
        /// </summary>
        /// <typeparam name="T">Návratový typ</typeparam>
        /// <param name="path">Cesta požadavku</param>
        /// <param name="data">Parametr</param>
        /// <param name="callback">Objekt zpracovávající odezvu serveru</param>
        public void Request<T>(string path, object data, RequestCallback<T> callback) {
            string s = null;
            if (data != null) {
                // Serialized by runtime type, so a derived object keeps its own members.
                s = ContractSerializer.Serialize(data.GetType(), data);
            }
            // The typed wrapper makes the callback receive RequestCallbackArgument<T> instead of
            // the plain argument.
            InternalRequest(path, SkeletonEnvironment.Context.Session, s, callback, InternalRequestComplete<T>);
        }

        public delegate void InternalRequestCompleteDelegate(SkeletonEnvelope envelope, Delegate callback);

        private void InternalRequestComplete(SkeletonEnvelope envelope, Delegate callback) {
            // DynamicInvoke requires the callback to take exactly one argument of this type;
            // exceptions thrown by the callback arrive wrapped in TargetInvocationException.
            callback.DynamicInvoke(new RequestCallbackArgument(envelope));
        }
        private void InternalRequestComplete<T>(SkeletonEnvelope envelope, Delegate callback) {
            callback.DynamicInvoke(new RequestCallbackArgument<T>(envelope));
        }
        private void InternalRequest(string path, Guid session, string data, Delegate callback, InternalRequestCompleteDelegate internalCallback) {
            var env = new SkeletonEnvelope() {
                Header = new SkeletonEnvelopeHeader() {
                    Path = path,
                    Session = session,
                    CompressData = CompressData
                },
                Data = data
            };
            // The header always carries the flag, but the data's own flag can be set only when
            // data exists.
            if (env.Data != null) {
                env.Data.Compressed = CompressData;
            }
            // The trace starts with an outbound client point. The reply handler appends the
            // inbound point only when the returned envelope still has a trace.
            if (Trace) {
                var t = new Trace();
                t.Add(new TracePoint() {
                    Layer = TraceLayer.Client,
                    Direction = TraceDirection.Out
                });
                env.Trace = t;
            }
            // The entry is registered before sending, so even a fast reply finds its callbacks.
            Guid tok = Guid.NewGuid();
            _callbacks.Add(tok, new CallbackStruct() {
                callback = callback,
                internalCallback = internalCallback
            });
            // Handlers see the envelope exactly as it is about to be sent.
            OnRequesting(env);
            ServiceClient.RequestAsync(env, tok);
        }

        void serviceClient_RequestCompleted(object sender, RequestCompletedEventArgs e) {
            // A call exception becomes an error envelope wrapping it, so the callback always
            // receives an envelope.
            var env = e.Error != null ? new SkeletonEnvelope() { IsError = true, Error = new SkeletonError(e.Error) } : e.Result;
            if (env.Trace != null) {
                env.Trace.Add(new TracePoint() {
                    Layer = TraceLayer.Client,
                    Direction = TraceDirection.In
                });
            }
            OnReplying(env);
            CallbackStruct calback;
            // Replies with unknown tokens still raise Replying but invoke nothing. Removing the
            // entry before invoking means each callback runs at most once.
            if (_callbacks.TryGetValue((Guid)e.UserState, out calback)) {
                _callbacks.Remove((Guid)e.UserState);
                if (env.IsError) {
                    // Raised before the callback, both for exceptions and for envelopes the server
                    // marked as errors.
                    OnError(env);
                }
                calback.internalCallback(env, calback.callback);
            }
        }

        public delegate void RequestingEventHandler(object sender, RequestingEventArgs e);

        public event RequestingEventHandler Error;
        public event RequestingEventHandler Requesting;
        public event RequestingEventHandler Replying;
        public event PostMessageEventHandler SendingMessage;
        public event PostMessageEventHandler ReceivingMessage;
        /// <summary>
        /// Each On method raises its event only when there are subscribers.
        /// </summary>
        private void OnError(SkeletonEnvelope data) {
            if (Error != null) {
                Error(this, new RequestingEventArgs(data));
            }
        }
        private void OnRequesting(SkeletonEnvelope data) {
            if (Requesting != null) {
                Requesting(this, new RequestingEventArgs(data));
            }
        }
        private void OnReplying(SkeletonEnvelope data) {
            if (Replying != null) {
                Replying(this, new RequestingEventArgs(data));
            }
        }
        private void OnSendingMessage(PostMessageEventArgs e) {
            if (SendingMessage != null) {
                SendingMessage(this, e);
            }
        }
        private void OnReceivingMessage(PostMessageEventArgs e) {
            if (ReceivingMessage != null) {
                ReceivingMessage(this, e);
            }
        }




        /// <summary>
        /// Copied into each envelope at request time, so a change affects only later requests.
        /// </summary>
        public bool CompressData { get; set; }

        /// <summary>
        /// Checked on every request; when true, the envelope carries client trace points in both
        /// directions.
        /// </summary>
        public bool Trace { get; set; }
    }
}
