/*
 * Opens one of three modal password dialogs whenever the command executes, chosen by the operation
 * type fixed at construction. SyncCommand.Execute runs it synchronously, so the caller waits until
 * the dialog closes.
 */
using TORLELIX.CommonDialog.PasswordDialogs;
using System;
using System.Windows;

namespace TORLELIX.DeviceDetailsViewModel.Command
{
    public class PasswordOperationCommand : SyncCommand
    {
        public enum PassowrdOperationType
        {
            SetPassword,
            ChangePassword,
            ClearPassword
        }
        /// <summary>
        /// Passing null selects the one-argument SyncCommand constructor, so the command has no
        /// view model and an empty Name.
        /// </summary>
        public PasswordOperationCommand(PassowrdOperationType operationType)
            : base(null)
        {
            this.OperationType = operationType;
        }

        private PassowrdOperationType OperationType { get; set; }

        protected override void OnExecute(object parameter, EventArgs e)
        {
            switch (this.OperationType)
            {
                case PassowrdOperationType.SetPassword:
                    {
                        SetPasswordWindow win = new SetPasswordWindow();
                        // ShowDialog blocks until the window closes, and its result is not
                        // examined.
                        win.ShowDialog();
                        break;
                    }
                case PassowrdOperationType.ChangePassword:
                    {
                        ChangePasswordWindow win = new ChangePasswordWindow();
                        win.ShowDialog();
                        break;
                    }
                case PassowrdOperationType.ClearPassword:
                    {
                        ClearPasswordWindow win = new ClearPasswordWindow();
                        win.ShowDialog();
                        break;
                    }
                // Any other enum value opens nothing.
                default:
                    break;
            }
        }

    }

}
