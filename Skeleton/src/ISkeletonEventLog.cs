/*
 * Defines a log that writes a message at a given severity.
 */
namespace Skeleton
{
    public interface ISkeletonEventLog
    {
        void Write(EventSeverity severity, string message);
    }
}
