/*
 * Holds a named collection of trace snapshots for observers to watch.
 */
using System.Collections.ObjectModel;

namespace Skeleton.Service.Tracing
{
    public sealed class TraceStatistics
    {
        private ObservableCollection<TraceSnap> _snaps;

        public string Name { get; set; }

        /// <summary>
        /// The getter creates an empty collection whenever the field is null, even after the setter
        /// assigns null, so readers never get null.
        /// </summary>
        public ObservableCollection<TraceSnap> Snaps
        {
            get
            {
                if (_snaps == null)
                {
                    _snaps = new ObservableCollection<TraceSnap>();
                }
                return _snaps;
            }
            set
            {
                _snaps = value;
            }
        }
    }
}
