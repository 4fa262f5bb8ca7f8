/*
 * Defines two enums: trace direction in or out, and client or server layer.
 */
namespace Skeleton.Service.Tracing
{
    public enum TraceDirection
    {
        In,
        Out
    }
    public enum TraceLayer
    {
        Client,
        Server
    }
}
