/*
 * Defines severity levels backed by a byte and numbered 0 to 4.
 */
namespace Skeleton
{
    public enum EventSeverity : byte
    {
        Information = 0,
        Warning = 1,
        Error = 2,
        SuccessAudit = 3,
        FailureAudit = 4
    }
}
