/*
 * Dialog for picking a controller revision, bound to an LcRevisionWindowVM and owned by the
 * current main window. Result stays Exit unless OK is pressed. The help button opens a fixed help
 * topic, but only when a keyword mapping for the revision selector exists.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using NORSAREX.ContextHelper;
using NORSAREX.Enums;
using NORSAREX.Utilities;

namespace NORSAREX.Dialogs
{
    /// <summary>
    /// Interaction logic for LcRevisionSelecitonWindow.xaml
    /// </summary>
    public partial class LcRevisionSelectionWindow
    {        
        /// <summary>
        /// Property of Results value
        /// </summary>
        public SelectionWinDialogResult Result { get; private set; }

        public LcRevisionSelectionWindow(LcRevisionWindowVM vm)
        {
            InitializeComponent();
            DataContext = vm;
            // Exit is what Cancel and any other close leave behind; only the OK handler changes
            // it.
            Result = SelectionWinDialogResult.Exit;
            Owner = MainWindowWrapper.GetCurrentMainWindow();
        }

        private void Button_Click_OK(object sender, RoutedEventArgs e)
        {
            Close();
            Result = SelectionWinDialogResult.Ok;
        }

        private void Button_Click_Cancel(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            // Without a mapping entry for RevisionSelector the click does nothing.
            if (!HelpKeywordsMapping.GuidKeywordsMappingDict.ContainsKey(HelpEnum.RevisionSelector))
            {
                return;
            }
            LcContextHelper.DisplayHelp("Coll_RACD_acf.ctrlcfg_CCW.controller_revision_selector");
        }
    }    
}
