/*
 * Durations collected for one transfer or processing step, named by Vector.
 */
using System;
using Skeleton.Contracts;

namespace Skeleton.Service.Tracing
{
    public class TraceSnap
    {
        public TimeSpan[] Durations { get; set; }
        public string Vector { get; set; }
    }
}
