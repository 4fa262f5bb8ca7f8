/*
 * Adapts parameterless delegates to WPF's ICommand. Execute calls ExecuteMethod, and CanExecute
 * calls CanExecuteMethod or answers true when none is set; both ignore the command parameter.
 */
using System;
using System.Windows.Input;

namespace Skeleton.Workspaces
{
    public delegate void CommandExecuteMethod();

    public delegate bool CommandCanExecuteMethod();

    public class DelegateCommand : ICommand
    {
        private CommandCanExecuteMethod canExecuteMethod;
        private EventHandler _CanExecuteChanged;

        
        public DelegateCommand(CommandExecuteMethod executeMethod) :
            this(executeMethod, null)
        { }


        public DelegateCommand(CommandExecuteMethod executeMethod, CommandCanExecuteMethod canExecuteMethod)
        {
            ExecuteMethod = executeMethod;
            CanExecuteMethod = canExecuteMethod;
        }

        public CommandExecuteMethod ExecuteMethod { get; set; }

        public CommandCanExecuteMethod CanExecuteMethod
        {
            get
            {
                return canExecuteMethod;
            }
            set
            {
                // CanExecuteChanged is raised only when the predicate itself is replaced with a
                // different delegate, not when the value it returns changes.
                if (value == canExecuteMethod)
                    return;

                canExecuteMethod = value;
                OnCanExecuteChanged();
            }
        }

        private void OnCanExecuteChanged()
        {
            // Copying the handler into a local first keeps the null check and the call on the same
            // delegate, even if a handler is removed in between.
            EventHandler eh = _CanExecuteChanged;
            if (eh != null)
            {
                eh(this, new EventArgs());
            }
        }
        public void Execute(object parameter)
        {
            // With no execute method the command does nothing.
            if (ExecuteMethod != null)
            {
                ExecuteMethod();
            }
        }

        public bool CanExecute(object parameter)
        {
            if (CanExecuteMethod != null)
            {
                return CanExecuteMethod();
            }
            return true;
        }
        public event EventHandler CanExecuteChanged
        {
            add
            {
                _CanExecuteChanged += value;
            }
            remove
            {
                _CanExecuteChanged -= value;
            }
        }
    }
}
