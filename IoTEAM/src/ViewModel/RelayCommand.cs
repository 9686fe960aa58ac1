/*
 * Adapts a pair of delegates to WPF's ICommand: Execute and CanExecute pass the parameter straight
 * to the stored action and predicate. The owner must call OnCanExecuteChanged when the predicate's
 * answer may change, so bound controls query CanExecute again.
 */
using System;
using System.Windows.Input;

namespace IoTEAM.ViewModel
{
    public class RelayCommand : ICommand
    {
        Action<Object> _execute_action;
        Predicate<Object> _can_execute_predicate;

        public RelayCommand(Action<Object> action, Predicate<Object> predicate)
        {
            _execute_action = action;
            _can_execute_predicate = predicate;
        }

        public bool CanExecute(Object parameter)
        {
            return _can_execute_predicate(parameter);
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(Object parameter)
        {
            _execute_action(parameter);
        }

        public void OnCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, null);
            }
        }
    }
}
