/*
 * A relay command that passes its execute action and optional can-execute test to RelayCommand.
 */
using System;

namespace Skeleton.Workspaces {
    public class UICommand : RelayCommand {
        public UICommand(Action<object> execute) : base(execute) {
        }
        public UICommand(Action<object> execute, Predicate<object> canExecute) : base(execute, canExecute) {
        }
    }
}
