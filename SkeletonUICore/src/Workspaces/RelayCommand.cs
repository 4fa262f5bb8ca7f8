/*
 * ICommand that passes Execute to a delegate and CanExecute to an optional predicate.
 */
using System;
using System.Windows.Input;

namespace Skeleton.Workspaces {
    /// <summary>
    /// Příkaz předávající provedení delegátu
    /// </summary>
    public class RelayCommand : ICommand {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;
        public RelayCommand(Action<object> execute) : this(execute, null) {
        }
        public RelayCommand(Action<object> execute, Predicate<object> canExecute) {
            this.execute = execute;
            this.canExecute = canExecute;
        }
        /// <summary>
        /// Název
        /// </summary>
        public string Name { get; set; }
        public bool CanExecute(object parameter) {
            // Without a predicate, the command can always execute.
            return canExecute == null || canExecute(parameter);
        }
        public void Execute(object parameter) {
            execute(parameter);
        }
        public event EventHandler CanExecuteChanged {
            // Handlers are attached to WPF's CommandManager.RequerySuggested, so they fire
            // whenever WPF requeries commands, not on a signal from this class.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }
}
