/*
 * A WPF user control that lists a DSI node's languages as selectable entries and builds language
 * databases for the selected ones on a device. The node-taking constructor fills the entry list
 * from the primary module's device languages. The properties expose display-language state and the
 * selection to the XAML. The create button opens a connection through the first browser and
 * resolves a Standard Drive node utility. It then runs CreateLanguageDbs as a long task, sending
 * progress to the progress bar and text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using LORLEVEX.Model.DSI.DisplayLanguage;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.OperationComponents.StdDrive;
using LORLEVEX.Model.DSI.Node;
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Comm;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Utilities.Message;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Interaction logic for DsiDisplayLanguageTest.xaml
    /// </summary>
    public partial class DsiDisplayLanguageTest : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        IDsiNode m_dsiNode;
        IDsiDisplayLanguageClass m_displayLanguageClass;
        /// <summary>
        /// Each entry pairs a language with a selection flag, which starts false.
        /// </summary>
        IList<InstallLanguage> m_createType = new List<InstallLanguage>();


        public DsiDisplayLanguageTest()
        {
            InitializeComponent();
        }

        public DsiDisplayLanguageTest(IDsiNode dsiNode)
        {
            m_dsiNode = dsiNode;
            m_displayLanguageClass = m_dsiNode.PrimaryModule.DisplayLanguage;
            // The list raises no change notification, so it is filled before InitializeComponent
            // builds the view.
            SetupInstallLanguages();
            InitializeComponent();
        }

        private void SetupInstallLanguages()
        {
            // Entries come from the device-language collection, not from the display-language
            // AvailableLanguages exposed below.
            foreach (StdDriveLanguage l in m_dsiNode.PrimaryModule.DeviceLanguage.Language.AvailableLanguages)
            {
                m_createType.Add(new InstallLanguage(l, false));
            }
        }

        
        public bool IsSupported
        {
            get { return m_displayLanguageClass.IsSupported; }
        }

        public IReadOnlyCollection<StdDriveLanguage> AvailableLanguages
        {
            get { return m_displayLanguageClass.AvailableLanguages; }
        }

        public StdDriveLanguage CurrentLanguage
        {
            get { return m_displayLanguageClass.CurrentLanguage; }
            // The change event fires on every set, even when the value is unchanged.
            set { m_displayLanguageClass.CurrentLanguage = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CurrentLanguage")); }
        }


        public IList<InstallLanguage> InstallLanguages
        {
            get { return m_createType; }
        }

        /// <summary>
        /// A new list is built on each read, in entry order; with three entries and only the second
        /// selected, it holds one language.
        /// </summary>
        public IList<StdDriveLanguage> GetSelectedLanguages
        {
            get
            {
                IList<StdDriveLanguage> list = new List<StdDriveLanguage>();
                foreach (InstallLanguage l in InstallLanguages)
                {
                    if (l.LanguageSelected == true)
                        list.Add(l.Language);
                }
                return list;
            }
            
        }

        /// <summary>Force the server to recreate DBs even if DBs already exist. </summary>
        public bool ForceRecreate { get; set; }


        public event PropertyChangedEventHandler PropertyChanged;

        private async void createLanguageButton_Click(object sender, RoutedEventArgs e)
        {
            CommBrowser browser = CommBrowser.GetBrowserList().First();
            // A failed or cancelled browse returns without showing any message.
            Response<string> response = browser.Browse(null, (TaskToken)null);
            if (!response.Result.IsSuccess())
                return;

            // The using block disposes the connection on every early return below and after the
            // task finishes.
            using (CommConnection conn = browser.CreateComm())
            {
                Result result = conn.Open(response.Data);
                if (!result.IsSuccess())
                {
                    ErrorMessage msg = new ErrorMessage(result);
                    msg.ShowMessageBox();
                    return;
                }

                CommNodeCreator creator = new CommNodeCreator();
                ModuleId moduleId;
                // The module id found here selects the node utility fetched next.
                result = creator.SetPrimaryConnectionType(conn, out moduleId);
                if (!result.IsSuccess())
                {
                    ErrorMessage msg = new ErrorMessage(result);
                    msg.ShowMessageBox();
                    return;
                }
                Response<INodeUtility> utilityResponse = ObjectCatalog.Default.GetNodeUtility(moduleId);
                if (!utilityResponse.Result.IsSuccess())
                {
                    ErrorMessage msg = new ErrorMessage(utilityResponse.Result);
                    msg.ShowMessageBox();
                    return;
                }
                // The as-cast yields null for a utility that is not a Standard Drive one, which
                // the next check catches.
                var node = utilityResponse.Data as IStdDriveNodeUtility;
                if (node.IsNull())
                {
                    MessageBox.Show("Cannot create Language DB for non-Standard Drive device");
                    return;
                }

                using (TaskToken token = new TaskToken())
                {
                    token.Progress.ProgressChanged += Progress_ProgressChanged;
                    // Any input the task asks for is shown to the user as a message box.
                    token.UserInput.InputRequested += (object o, TaskUserInputEventArgs inputArgs) =>
                    {
                        ITaskUserInput input = inputArgs.InputRequest;
                        input.ShowMessageBox();
                    };

                    // The selection and ForceRecreate are read when this line runs, so changes
                    // made while the task runs are not passed on.
                    result = (await LongTask.StartAction(node.CreateLanguageDbs, token, conn, GetSelectedLanguages, ForceRecreate).AsResult(true));
                    // An error shows its message, a cancel returns quietly, and only success
                    // reaches the confirmation box.
                    if (result.IsError())
                    {
                        ErrorMessage msg = new ErrorMessage(result);
                        msg.ShowMessageBox();
                        return;
                    }
                    else if (result.IsCancel())
                    {
                        return;
                    }

                    MessageBox.Show("Successful Create DB");
                }
            }
        }

        /// <summary>
        /// Item1 sets the progress bar value and Item2 sets its text.
        /// </summary>
        private void Progress_ProgressChanged(object sender, Tuple<double, string> e)
        {
            this.createProgress.Value = e.Item1;
            this.progressText.Text = e.Item2;
        }
    }
}
