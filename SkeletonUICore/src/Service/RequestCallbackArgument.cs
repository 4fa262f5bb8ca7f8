using Skeleton.Contracts;

namespace Skeleton.Service {
    /// <summary>
    /// Odpověď serveru předaná zpracovateli požadavku
    /// </summary>
    public class RequestCallbackArgument {
        public RequestCallbackArgument(SkeletonEnvelope envelope) {
            IsError = envelope.IsError;
            Error = envelope.Error;
            Data = envelope.Data;
        }
        /// <summary>
        /// Odpověď je chybou
        /// </summary>
        public bool IsError { get; private set; }
        /// <summary>
        /// Chyba
        /// </summary>
        public SkeletonError Error { get; private set; }
        /// <summary>
        /// Data odpovědi
        /// </summary>
        public string Data { get; private set; }
    }

    /// <summary>
    /// Odpověď serveru s daty typu <typeparamref name="T"/>
    /// </summary>
    public class RequestCallbackArgument<T> : RequestCallbackArgument {
        public RequestCallbackArgument(SkeletonEnvelope envelope) : base(envelope) {
            Data = ContractSerializer.Deserialize<T>(base.Data);
        }
        /// <summary>
        /// Data odpovědi
        /// </summary>
        public new T Data { get; private set; }
    }
}
