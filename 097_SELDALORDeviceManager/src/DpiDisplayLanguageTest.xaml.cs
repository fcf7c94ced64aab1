/*
 * Test panel for a DPI node's display language and for building language databases. It exposes the
 * primary module's support flag, available languages and current language for binding, and setting
 * CurrentLanguage writes through to the module and raises PropertyChanged. The create button opens
 * its own connection through the first comm browser, detects the primary module type, and, for
 * Standard Drive devices only, runs CreateLanguageDbs as a long task with the languages ticked in
 * InstallLanguages and the ForceRecreate flag. Progress is shown in the progress bar and text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using LORLEVEX.OperationComponents.StdDrive;

using LORLEVEX.WpfViews;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DPI.DisplayLanguage;
using LORLEVEX.Model.DPI.Diagnostics;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Parameters;

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Comm;
using LORLEVEX.Model.Core.UseComm;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Interaction logic for DpiDisplayLanguageTest.xaml
    /// </summary>
    public partial class DpiDisplayLanguageTest : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Node whose primary module supplies both the display-language object and the supported
        /// language list.
        /// </summary>
        IDpiNode m_dpiNode;
        IDpiDisplayLanguageClass m_displayLanguageClass;

        /// <summary>
        /// One entry per language the device supports; their LanguageSelected flags decide which
        /// languages go to the database build.
        /// </summary>
        IList<InstallLanguage> m_createType = new List<InstallLanguage>();
        

        #region Constructors
        /// <summary>
        /// Builds only the XAML; no node or language object is set.
        /// </summary>
        public DpiDisplayLanguageTest()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does not chain to the parameterless constructor; the list is filled before
        /// InitializeComponent so InstallLanguages already holds its entries when the XAML is
        /// loaded.
        /// </summary>
        public DpiDisplayLanguageTest(IDpiNode dpiNode)
        {
            m_dpiNode = dpiNode;
            m_displayLanguageClass = m_dpiNode.PrimaryModule.DisplayLanguage;
            SetupInstallLanguages();
            InitializeComponent();
        }

        private void SetupInstallLanguages()
        {
            // Reads the device language's supported list, not the display language's
            // AvailableLanguages, and starts every entry unselected.
            foreach (StdDriveLanguage language in m_dpiNode.PrimaryModule.DeviceLanguage.SupportedLanguages.Data.Value)
            {
                m_createType.Add(new InstallLanguage(language, false));
            }            
        }
        #endregion

        #region Properties

        /// <summary>
        /// These properties forward to the module's display-language object on every read; nothing
        /// is cached here.
        /// </summary>
        public bool IsSupported
        {
            get
            {
                return m_displayLanguageClass.IsSupported;
            }
        }

        public IReadOnlyCollection<StdDriveLanguage> AvailableLanguages
        {     
            get
            {
                return m_displayLanguageClass.AvailableLanguages;
            }
        }

        
        public StdDriveLanguage CurrentLanguage
        {
            get
            {
                return m_displayLanguageClass.CurrentLanguage;
            }
            set
            {
                m_displayLanguageClass.CurrentLanguage = value;
                // The event name is a string literal, so renaming the property needs this text
                // changed too.
                PropertyChanged(this, new PropertyChangedEventArgs("CurrentLanguage"));
            }
        }

        /// <summary>
        /// Plain flag passed straight to CreateLanguageDbs; changing it raises no notification.
        /// </summary>
        public Boolean ForceRecreate { get; set; }

        public IList<InstallLanguage> InstallLanguages
        {
            get
            {
                return m_createType;
            }
        }

        /// <summary>
        /// Builds a new list on each read, in InstallLanguages order; if nothing is ticked the
        /// empty list is still passed to the build.
        /// </summary>
        public IList<StdDriveLanguage> GetInstallLanguages
        {
            get
            {
                IList<StdDriveLanguage> languages = new List<StdDriveLanguage>();
                foreach(InstallLanguage instLang in InstallLanguages)
                {
                    if (instLang.LanguageSelected)
                    {
                        languages.Add(instLang.Language);
                    }
                }
                return languages;
            }
        }

        

        #endregion

        #region Events

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
      
        private async void createLanguageButton_Click(object sender, RoutedEventArgs e)
        {
          
           // Uses the first registered browser and lets the user browse for a target; when
           // browsing does not succeed the handler ends without a message.
           CommBrowser browser = (CommBrowser.GetBrowserList()).First();
           Response<string> commResponse = browser.Browse(null, (TaskToken)null);
           if (commResponse.Result.IsSuccess())
           {
                // The connection is disposed when the using block ends, including every early
                // return below.
                using (CommConnection comm = browser.CreateComm())
                {
                    Result result = comm.Open(commResponse.Data);
                    if (!result.IsSuccess())
                    {
                        ErrorMessage message = new ErrorMessage(result);
                        BasicMessageHelper.ShowMessageBox(message);
                        return;
                    }
                    CommNodeCreator creator = new CommNodeCreator();
                    ModuleId priModId = default(ModuleId);
                    // Detects the primary module type over the open connection and returns it in
                    // priModId, which selects the node utility.
                    result = creator.SetPrimaryConnectionType(comm, out priModId);
                    if (!result.IsSuccess())
                    {
                        ErrorMessage message = new ErrorMessage(result);
                        BasicMessageHelper.ShowMessageBox(message);
                        return;
                    }
                    var utilRsp = ObjectCatalog.Default.GetNodeUtility(priModId);
                    if (!utilRsp.Result.IsSuccess())
                    {
                        ErrorMessage message = new ErrorMessage(utilRsp.Result);
                        BasicMessageHelper.ShowMessageBox(message);
                        return;
                    }

                    // The as cast yields null for utilities that are not Standard Drive, which
                    // ends the handler with a message.
                    IStdDriveNodeUtility utility = utilRsp.Data as IStdDriveNodeUtility;
                    if(utility.IsNull())
                    {
                        MessageBox.Show("Cannot create Language DB for non-Standard Drive device");
                        return;
                    }
                    using (var progressToken = new TaskToken())
                    {
                        // Progress updates go to the bar and text, and any user-input request from
                        // the task is shown as a message box.
                        progressToken.Progress.ProgressChanged += Progress_ProgressChanged;
                        progressToken.UserInput.InputRequested += (object o , TaskUserInputEventArgs inputArgs) =>
                        {
                            BasicMessageHelper.ShowMessageBox(inputArgs.InputRequest);
                        };

                        // Runs CreateLanguageDbs(comm, selected languages, ForceRecreate) as a
                        // long task and awaits it as a Result.
                        result = await LongTask.StartAction<CommConnection, IList<StdDriveLanguage>, Boolean>(utility.CreateLanguageDbs, progressToken, comm, GetInstallLanguages, ForceRecreate).AsResult(true);

                        // Errors are shown, a cancel returns silently, and only success shows the
                        // confirmation.
                        if (result.IsError())
                        {
                            ErrorMessage message = new ErrorMessage(result);
                            BasicMessageHelper.ShowMessageBox(message);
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
                   
        }

        /// <summary>
        /// Item1 is the progress value for the bar and Item2 the status text.
        /// </summary>
        private void Progress_ProgressChanged(object sender, Tuple<double, string> e)
        {
            createProgress.Value = e.Item1;
            progressText.Text = e.Item2;
        }


        #endregion
    }
}
