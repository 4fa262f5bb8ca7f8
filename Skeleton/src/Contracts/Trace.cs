/*
 * Ordered list of trace points; TracingStatistics needs at least two.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Skeleton.Contracts
{
    [CollectionDataContract]
    public sealed class Trace : List<TracePoint>
    {
    }
}
