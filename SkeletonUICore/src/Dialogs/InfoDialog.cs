/*
 * An informational dialog that can close itself after a given time by means of a one-shot timer.
 */
using System;
using System.Timers;

namespace Skeleton.Dialogs {
    public sealed class InfoDialog : DialogBase {
        private Timer showtimer;
        private bool animated;
        public InfoDialog() {
            // With AutoReset off, Elapsed fires once, so Close runs once.
            showtimer = new Timer() { AutoReset = false };
            showtimer.Elapsed += new ElapsedEventHandler(showtimer_Elapsed);
        }

        void showtimer_Elapsed(object sender, ElapsedEventArgs e) {
            // Elapsed runs off the UI thread, so Close is marshalled through the dialog's
            // dispatcher.
            InstanceDispatcher.Invoke(new Action(() => Close()));
        }

        public InfoDialog(String message) :this() {
            Message = message;
        }
        public InfoDialog(String message, double showTime) : this(message) {
            // Timer intervals are in milliseconds, e.g. 3000 closes the dialog after three
            // seconds.
            showtimer.Interval = showTime;
            showtimer.Start();
        }

        public bool Animated {
            get {
                return animated;
            }
            set {
                if (value == animated) return;
                animated = value;
                OnPropertyChanged("Animated");
            }
        }
    }
}
