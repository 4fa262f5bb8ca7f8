/*
 * Application exception carrying an EventSeverity and a Suppress flag that SkeletonError reads
 * when picking which exception in a chain to report.
 */
using System;

namespace Skeleton
{
    public class SkeletonException : Exception
    {
        public SkeletonException(string message, EventSeverity severity)
            : base(message)
        {
            Severity = severity;
            Suppress = false;
        }

        public SkeletonException(string message, EventSeverity severity, Exception innerException)
            : base(message, innerException)
        {
            Severity = severity;
            Suppress = false;
        }

        /// <summary>
        /// Only this constructor can set Suppress; with true, SkeletonError looks further inward
        /// for another SkeletonException.
        /// </summary>
        public SkeletonException(string message, EventSeverity severity, Exception innerException, bool suppress)
            : base(message, innerException)
        {
            Severity = severity;
            Suppress = suppress;
        }

        public EventSeverity Severity { get; private set; }

        public bool Suppress { get; private set; }
    }
}
