/*
 * Collects per-name timing statistics from traces. AddTrace finds or creates the entry for a name,
 * then turns each pair of consecutive points into a duration filed under a description of that
 * step. Repeated calls with the same name append to the same snaps, so durations accumulate across
 * traces.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Skeleton.Contracts;

namespace Skeleton.Service.Tracing
{ 
    public sealed class TracingStatistics
    {
        private ObservableCollection<TraceStatistics> _statistics;

        /// <summary>
        /// Indexed by previous layer, then current layer. The texts treat layer 0 as client and 1
        /// as server, and any other layer value makes the lookup throw.
        /// </summary>
        private string[,] transferDescription = new string[,] {
                                                                { "Process on client", "Transfer from client to server" },
                                                                { "Transfer from server to client", "Process on server" }
                                                              };

        public ObservableCollection<TraceStatistics> Statistics 
        {
            get 
            {
                if (_statistics == null)
                {
                    _statistics = new ObservableCollection<TraceStatistics>();
                }

                return _statistics;
            }

            set
            {
                _statistics = value;
            }
        }

        public void AddTrace(string name, Trace trace)
        {
            if (trace == null)
            {
                throw new ArgumentNullException("trace");
            }

            // At least two points are needed to form one interval.
            if (trace.Count < 2)
            {
                throw new ArgumentOutOfRangeException("trace", "Number of tracing points is less than two.");
            }

            // Names match with ==, so a null name finds an existing null-named entry.
            TraceStatistics statistics = Statistics.FirstOrDefault(s => s.Name == name);

            if (statistics == null)
            {
                statistics = new TraceStatistics
                {
                    Name = name
                };

                Statistics.Add(statistics);
            }

            // Stays null until the first point, so the first point only sets the start.
            TracePoint previous = null;

            foreach (TracePoint point in trace)
            {
                //do we have start point?
                if (previous != null)
                {
                    string vector = transferDescription[(int)previous.Layer, (int)point.Layer];

                    //add duration info
                    TraceSnap item = statistics.Snaps.FirstOrDefault(s => s.Vector == vector);

                    if (item == null)
                    {
                        item = new TraceSnap
                        {
                            Vector = vector,
                        };

                        statistics.Snaps.Add(item);
                    }

                    // Example: layers 0, 1, 1, 0 at 0, 5, 20 and 22 ms file 5 ms under
                    // client-to-server transfer, 15 ms under server processing and 2 ms under
                    // server-to-client transfer.
                    TimeSpan[] newDurations = new TimeSpan[] { point.TimeStamp - previous.TimeStamp };

                    //not saved, save first item.
                    if (item.Durations == null)
                    {
                        item.Durations = newDurations;
                    }
                    else
                    {
                        //update with a new item
                        item.Durations = item.Durations.Concat(newDurations).ToArray();
                    }

                    item.Vector = transferDescription[(int)previous.Layer, (int)point.Layer];
                }

                //use this item and wait for next end point (if this is not last).
                previous = point;
            }
        }
    }
}
