/*
 * Wraps a parameterless action as a WPF ICommand that runs the action on a BackgroundWorker
 * instead of the calling thread. CanExecute consults an optional predicate, and CanExecuteChanged
 * is forwarded to CommandManager.RequerySuggested so WPF re-queries it after input changes. When
 * the worker finishes, its completion args, including any exception the action threw, are passed
 * on through the RunWorkerCompleted event.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Input;
using NORSAREX.Base;
using NORSAREX.Logger;
using System.Windows;

using NORSAREX.Device.Interfaces;

namespace NORSAREX.WpfBase
{
    /// <summary>
    /// This class allows delegating the ICommand interface methods to delegates methods.
    /// </summary>
    public class AsyncDelegateCommand : ICommand, IAsyncDelegateCommand
    {
        #region Constructors

        /// <summary>
        /// Command constructor.
        /// </summary>
        /// <param name="executeMethod"></param>
        /// <param name="canExecuteMethod"></param>
        public AsyncDelegateCommand(Action executeMethod, Func<bool> canExecuteMethod = null)
        {
            // A null action is rejected here, so Execute can invoke executeMethod_ without a null
            // check.
            if (executeMethod != null)
            {
                executeMethod_ = executeMethod;
                canExecuteMethod_ = canExecuteMethod;

            }
            else throw new LcException(GetType().ToString(), "Command is Null.");
        }

        #endregion

        #region IAsyncDelegateCommand Members

        /// <summary>
        /// Check if the command can be executed.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public bool CanExecute(object parameter = null)
        {
            // With no predicate supplied the command is always executable; the parameter is
            // ignored either way.
            return (canExecuteMethod_ == null || canExecuteMethod_());
        }

        /// <summary>
        /// Event that happens when the command can be executed has changed.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Execute the command.
        /// </summary>
        /// <param name="parameter"></param>
        public void Execute(object parameter = null)
        {
            try
            {
                // Copies the UI culture of the main window's dispatcher thread onto the calling
                // thread; if there is no current application or main window, the resulting
                // exception is logged and rethrown.
                Thread.CurrentThread.CurrentUICulture = Application.Current.MainWindow.Dispatcher.Thread.CurrentUICulture;
                using (var worker = new BackgroundWorker())
                {

                    // An exception thrown by the action here does not reach Execute's catch block;
                    // BackgroundWorker stores it in the completion args' Error property.
                    worker.DoWork += (sender, e) => executeMethod_();

                    worker.RunWorkerCompleted += (sender, e) => OnRunWorkerCompleted(e);

                    worker.RunWorkerAsync(parameter);
                }
            }
            catch (Exception ex)
            {
                LcLogger.Debug(GetType().ToString(), ex.Message);
                throw;
            }
        }

        private readonly Action executeMethod_;
        private readonly Func<bool> canExecuteMethod_;

        #endregion

        #region Worker event handling

        public event RunWorkerCompletedEventHandler RunWorkerCompleted;

        private void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            if (RunWorkerCompleted != null)
            {
                RunWorkerCompleted(this, e);
            }
        }
        #endregion

        public string DisplayText { get; set; }
    }
}
