/*
 * Wraps two delegates as an ICommand. CanExecute and Execute pass the parameter straight to them.
 * CanExecuteChanged hooks CommandManager.RequerySuggested, so WPF asks CanExecute again whenever
 * it suggests a requery.
 */
using System;
using System.Windows.Input;

namespace ZalveLia.Workbench.Wpf
{
	public class SimpleCommand : ICommand
	{
		readonly Action<object> _execute;
		readonly Func<object, bool> _canExecute;

		public SimpleCommand(Func<object, bool> canExecute, Action<object> execute)
		{
			_canExecute = canExecute;
			_execute = execute;
		}

		public void Execute(object parameter)
		{
			_execute(parameter);
		}

		public bool CanExecute(object parameter)
		{
			return _canExecute(parameter);
		}

		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}
	}
}
