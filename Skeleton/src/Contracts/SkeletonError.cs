/*
 * Turns an exception into a serializable error contract with a user-facing message, a severity and
 * full details. ToXml writes it out through ContractSerializer.
 */
using System;
using System.Runtime.Serialization;

namespace Skeleton.Contracts
{
    [DataContract(Name = "Error")]
    public class SkeletonError
    {
        public SkeletonError(Exception exception)
        {
            Exception skeletonException = exception;

            // Walks from the outer exception inward. Each SkeletonException becomes the candidate,
            // and the walk stops at the first one not marked Suppress, so if all are suppressed
            // the innermost wins. Example: an outer Exception, then a suppressed
            // SkeletonException, then an unsuppressed one picks the third.
            for (Exception ie = exception; ie != null; ie = ie.InnerException) 
            {
                if (ie is SkeletonException)
                {
                    skeletonException = ie;

                    if (!((SkeletonException)ie).Suppress)
                    {
                        break;
                    }
                }
            }

            if (skeletonException is SkeletonException)
            {
                SkeletonException skeletonExceptionCast = ((SkeletonException)skeletonException);
                Message = skeletonExceptionCast.Message;
                Severity = skeletonExceptionCast.Severity;
                DetailedMessage = skeletonExceptionCast.ToString();
            }
            else
            {
                // With no SkeletonException in the chain, a fixed generic message is used and the
                // details come from the outer exception.
                Message = "Nastala neznámá chyba!";
                Severity = EventSeverity.Error;
                DetailedMessage = skeletonException.ToString();
            }
        }

        public string ToXml()
        {
            return ContractSerializer.Serialize(typeof(SkeletonError), this);
        }

        [DataMember(Order = 0)]
        public string Message { get; private set; }

        [DataMember(Order = 1)]
        public EventSeverity Severity { get; set; }

        [DataMember(Order = 2)]
        public string DetailedMessage { get; private set; }
    }
}
