/*
 * Runs a dialog step that lists software languages missing on an online node and waits until they
 * exist or the user decides. It subscribes to a static database-update event and refreshes the
 * list on each update. It ends with Finish once none are missing, Continue also finishes, and
 * Cancel cancels. Every one of these exits unsubscribes first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.OperationComponents.StdDrive.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public class VerifyDatabaseViewModel : ProcessDialogUserInput
    {
        /// <summary>
        /// Label and command pairs for the dialog buttons, filled in SetupViewModel.
        /// </summary>
        private List<Tuple<string, ICommand>> m_buttons;
        private ICommand m_launchWeb;
        private IStdDriveNode m_onlineNode;
        public string VerifyDatabaseFooter
        {
            get;
            private set;
        }

        public List<Tuple<string, ICommand>> Buttons => m_buttons;

        public ICommand LaunchWeb => m_launchWeb;

        public ObservableCollection<string> NeededDatabases
        {
            get;
            private set;
        }

        public VerifyDatabaseViewModel(IStdDriveNode onlineNode)
        {
            // The subscription comes before SetupViewModel; a static event keeps a reference to
            // this handler, so each exit path removes it.
            DatabasesV2.DatabasesUpdated += DatabasesV2_DatabasesUpdated;
            m_onlineNode = onlineNode;
            SetupViewModel();

            m_launchWeb = new RelayCommand(LaunchWebCommand);
        }

        private void LaunchWebCommand(object obj)
        {
            // Hands a fixed web address to the shell, which opens it with the default handler.
            Process.Start("http://compatibility.vendor.example/Pages/MultiProductDownload.aspx");
        }

        private void DatabasesV2_DatabasesUpdated(object sender, EventArgs e)
        {
            DatabasesNeeded();
        }

        private void DatabasesNeeded()
        {
            // Example: if two languages are still missing, the list is replaced with those two and
            // the dialog stays open; with none missing it unsubscribes and finishes on its own.
            var neededDatabases = m_onlineNode.GetMissingLanguages(DbLanguagesToCreate.Software);
            if (neededDatabases.Count > 0)
            {
                UpdateDatabaseList(neededDatabases);
                return;
            }
            DatabasesV2.DatabasesUpdated -= DatabasesV2_DatabasesUpdated;
            ProcessUserInput(UserInput.Finish);
        }

        private void SetupViewModel()
        {
            m_buttons = new List<Tuple<string, ICommand>>();
            // Without automatic language changes only Cancel is offered, so the dialog ends by
            // Cancel or by an update that finds nothing missing.
            if (!m_onlineNode.SupportAutomaticLanguageChanges)
            {
                VerifyDatabaseFooter = Resources.VerifyDatabase_AutomaticChangingNotSupported;
                m_buttons.Add(new Tuple<string, ICommand>(Resources.Button_Cancel, new RelayCommand(CancelCommand)));
            }
            else
            {
                VerifyDatabaseFooter = Resources.VerifyDatabase_LanguageChangedRequired;
                m_buttons.Add(new Tuple<string, ICommand>(Resources.Button_Continue, new RelayCommand(CreateDatabasesCommand)));
                m_buttons.Add(new Tuple<string, ICommand>(Resources.Button_Cancel, new RelayCommand(CancelCommand)));
            }

            // Initial snapshot of the missing languages; later refreshes come only through
            // DatabasesNeeded.
            NeededDatabases = new ObservableCollection<string>(m_onlineNode.GetMissingLanguages(DbLanguagesToCreate.Software));
        }

        private void CancelCommand(object obj)
        {
            DatabasesV2.DatabasesUpdated -= DatabasesV2_DatabasesUpdated;
            ProcessUserInput(UserInput.Cancel);
        }

        private void CreateDatabasesCommand(object obj)
        {
            DatabasesV2.DatabasesUpdated -= DatabasesV2_DatabasesUpdated;
            ProcessUserInput(UserInput.Finish);
        }

        private void UpdateDatabaseList(List<string> databases)
        {
            // The update event may arrive off the UI thread, and the bound collection has to be
            // changed through a dispatcher. CurrentDispatcher belongs to the thread that raises
            // the event, so the application's dispatcher is used instead.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                NeededDatabases.Clear();
                NeededDatabases.AddRange(databases);
            }));
        }
    }
}
