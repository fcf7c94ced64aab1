/*
 * Code-behind for a list of WbPouInfo entries. The list preselects its first item when it loads. A
 * Help command opens the selected entry's POU documentation through the shell's help viewer
 * service, which is looked up on each call.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.Internal.Core.Authoring;
using ZalveLia.Workbench.Controls.Parameters;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Themes {
    using System;

    public partial class CFunctionsUC : UserControl {
        public CFunctionsUC() {
            this.InitializeComponent();
        }

        private void listBox_Loaded( object sender, RoutedEventArgs e ) {
            ListBox listBox = (ListBox)sender;
            // FirstOrDefault leaves the selection null when the list is empty.
            listBox.SelectedItem = listBox.Items.OfType<Object>().FirstOrDefault();
        }

        private void CommandBinding_Help_Executed( Object sender, ExecutedRoutedEventArgs e ) {
            WbPouInfo wbPouInfo = listBox.SelectedItem as WbPouInfo;
            if( wbPouInfo == null )
                return;

            // If the POU does not implement IAcfHelpLinkedPart, this cast yields null and no help
            // is shown.
            IAcfHelpLinkedPart wbPou = wbPouInfo.Pou as IAcfHelpLinkedPart;
            IAcfHelpViewer helpViewer = ( (IServiceProvider)AcfShell.Shell ).GetService( typeof( IAcfHelpViewer ) ) as IAcfHelpViewer;
            // The command is marked handled only when a viewer exists and the POU supports help
            // links. Otherwise it stays unhandled and can route further.
            if( helpViewer != null && wbPou != null ) {
                IAcfHelpLinkInfo helpLinkInfo = helpViewer.CreateHelpLinkInfo( wbPou.HelpLink, wbPou.HelpLinkFormat );
                helpViewer.DisplayHelp( helpLinkInfo );
                e.Handled = true;
            }
        }
    }
}
