/*
 * Implements ICommand by running work synchronously on the caller's thread. Execute calls
 * OnExecute, which by default invokes the optional Task delegate and which derived commands
 * override. Enablement is a simple flag rather than an in-progress state. Any exception is logged
 * and then rethrown to the caller.
 */
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Input;

namespace TORLELIX.DeviceDetailsViewModel
{
    /// <summary>
    /// SyncCommand implements the ICommand interface
    /// </summary>
    public class SyncCommand : ICommand
    {
        private static GSRLogger logger_;
        private bool isEnabled_;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        public SyncCommand(ViewModelBase viewBase)
            : this(viewBase, String.Empty)
        {
        }

        public SyncCommand(ViewModelBase vmBase, string name )
        {
            this.ViewModel = vmBase;
            this.Name = name;
            // A new command starts enabled; no handler can be attached yet, so the event raised
            // here reaches nobody.
            this.IsEnabled = true;
        }

        public SyncCommand(ViewModelBase vmBase, string name, Action task)
            :this(vmBase, name)
        {
           this.Task = task;
        }

        public string Name { get; set; }

        #region Public Properties

        public ViewModelBase ViewModel { get; set; }

        public virtual string DisplayText
        {
            get { return string.Empty; }
        }

        public bool IsEnabled
        {
            get
            {
                return this.isEnabled_;
            }

            set
            {
                // CanExecuteChanged is raised on every assignment, even when the value does not
                // change.
                this.isEnabled_ = value;
                if (this.CanExecuteChanged != null)
                {
                    this.CanExecuteChanged(this, EventArgs.Empty);
                }
            }
        }

        public Action Task { get; set; }

        #endregion Public Properties

        public event EventHandler CanExecuteChanged;

        public virtual bool CanExecute(object parameter)
        {
            return this.IsEnabled;
        }

        public void Execute(object parameter)
        {
            try
            {
                this.OnExecute(parameter, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                // The caught exception is rethrown unchanged after logging, so its stack trace is
                // kept.
                Logger.Error(ex);
                throw;
            }
        }

        public override string ToString()
        {
            // ToString prefers Name, while AsyncCommand uses DisplayText. An empty or null Name
            // falls back to object.ToString, which gives the type's full name.
            if (!string.IsNullOrEmpty(Name))
            {
                return Name;
            }

            return base.ToString();
        }

        protected virtual void OnExecute(object parameter, EventArgs e)
        {
            // With no Task assigned and no override, executing does nothing.
            if (this.Task != null)
            {
                this.Task();
            }
        }
    } // end of class
}
