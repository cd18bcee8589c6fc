/*
 * Wraps delegates as an ICommand: Execute casts the parameter to T for CommandAction, and
 * CanExecute asks CanExecuteFunc.
 */
using System.Windows.Input;

namespace MelmeZo.Helpers;

public class DelegateCommand<T> : ICommand {
    public event EventHandler? CanExecuteChanged {
        // Forwarding to RequerySuggested makes WPF re-query CanExecute by itself after input
        // changes.
        add { CommandManager.RequerySuggested += value; }
        remove { CommandManager.RequerySuggested -= value; }
    }

    public Action<T> CommandAction { get; set; } = (T obj) => { };
    public Func<bool> CanExecuteFunc { get; set; } = () => true;

    public void Execute(object? parameter) {
        this.CommandAction((T)parameter!);
    }
    public bool CanExecute(object? parameter) {
        // The parameter is ignored, and a null CanExecuteFunc counts as always executable.
        return this.CanExecuteFunc == null || this.CanExecuteFunc();
    }
}
