/*
 * Base for dialog workspaces. It records the dispatcher of the thread that constructs it, and it
 * holds a message whose changes raise PropertyChanged only when the value actually differs.
 */
using System.Windows.Threading;
using Skeleton.Workspaces;

namespace Skeleton.Dialogs {
    /// <summary>
    /// Základ dialogů
    /// </summary>
    public abstract class DialogBase : Workspace {
        private string message;
        protected DialogBase() {
            // Captured in the constructor, so this is the dispatcher of whichever thread created
            // the dialog.
            InstanceDispatcher = Dispatcher.CurrentDispatcher;
        }
        /// <summary>
        /// Dispečer vlákna, které dialog vytvořilo
        /// </summary>
        public Dispatcher InstanceDispatcher { get; private set; }
        /// <summary>
        /// Zpráva
        /// </summary>
        public string Message {
            get { return message; }
            set {
                // An equal value returns early, so bindings are not notified of an assignment that
                // changes nothing.
                if (message == value) return;
                message = value;
                OnPropertyChanged("Message");
            }
        }
    }
}
