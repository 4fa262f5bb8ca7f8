/*
 * WCF client for the ISkeletonClient contract that sends a SkeletonEnvelope and gets one back. It
 * can do so synchronously through Request, through the Begin/End pair, or through the event-based
 * RequestAsync. RequestAsync gives ClientBase.InvokeAsync three delegates. OnBeginRequest takes
 * the envelope out of the argument array, OnEndRequest wraps the reply in a one-element array, and
 * OnRequestCompleted turns the completion state into RequestCompletedEventArgs and raises
 * RequestCompleted. Reading Result on those arguments rethrows a failure or cancellation before it
 * returns the envelope.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using Skeleton.Contracts;

namespace Skeleton.Service {
    /// <summary>
    /// Klient služby; koncový bod "SkeletonService" je v konfiguraci aplikace
    /// </summary>
    public partial class SkeletonClient : ClientBase<ISkeletonClient>, ISkeletonClient {
        private BeginOperationDelegate onBeginRequestDelegate;
        private EndOperationDelegate onEndRequestDelegate;
        private System.Threading.SendOrPostCallback onRequestCompletedDelegate;

        public SkeletonClient() {
        }

        public event EventHandler<RequestCompletedEventArgs> RequestCompleted;

        public SkeletonEnvelope Request(SkeletonEnvelope request) {
            return Channel.Request(request);
        }

        public IAsyncResult BeginRequest(SkeletonEnvelope request, AsyncCallback callback, object asyncState) {
            return Channel.BeginRequest(request, callback, asyncState);
        }

        public SkeletonEnvelope EndRequest(IAsyncResult result) {
            return Channel.EndRequest(result);
        }

        private IAsyncResult OnBeginRequest(object[] inValues, AsyncCallback callback, object asyncState) {
            return BeginRequest((SkeletonEnvelope)inValues[0], callback, asyncState);
        }

        private object[] OnEndRequest(IAsyncResult result) {
            return new object[] { EndRequest(result) };
        }

        private void OnRequestCompleted(object state) {
            // The handler is copied to a local so that an unsubscribe between the check and the
            // call cannot leave it null.
            EventHandler<RequestCompletedEventArgs> handler = RequestCompleted;
            if (handler != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                handler(this, new RequestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void RequestAsync(SkeletonEnvelope request, object userState) {
            // The three delegates are created on the first call and then reused by every later
            // call.
            if (onBeginRequestDelegate == null) onBeginRequestDelegate = OnBeginRequest;
            if (onEndRequestDelegate == null) onEndRequestDelegate = OnEndRequest;
            if (onRequestCompletedDelegate == null) onRequestCompletedDelegate = OnRequestCompleted;
            InvokeAsync(onBeginRequestDelegate, new object[] { request }, onEndRequestDelegate, onRequestCompletedDelegate, userState);
        }
    }

    public class RequestCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        public RequestCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) {
            this.results = results;
        }

        public SkeletonEnvelope Result {
            get {
                // This throws if the call failed or was cancelled, so results is only indexed
                // after a successful call.
                RaiseExceptionIfNecessary();
                return (SkeletonEnvelope)results[0];
            }
        }
    }
}
