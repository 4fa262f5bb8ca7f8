/*
 * Carries the envelope passed to the client proxy's Error, Requesting and Replying events; it is
 * fixed at construction.
 */
using Skeleton.Contracts;

namespace Skeleton.Service {
    /// <summary>
    /// Argument
    /// </summary>
    public sealed class RequestingEventArgs {
        public RequestingEventArgs(SkeletonEnvelope envelope) {
            Envelope = envelope;
        }
        /// <summary>
        /// Obálka
        /// </summary>
        public SkeletonEnvelope Envelope {
            get;
            private set;
        }
    }
}
