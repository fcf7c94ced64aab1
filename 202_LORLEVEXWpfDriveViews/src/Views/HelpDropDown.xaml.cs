/*
 * Code-behind for a help toggle button that opens the context menu CM below itself. When a
 * framework was supplied, the button is first tagged with the framework's current help topic, or
 * with an empty topic. When the menu closes, the button is unchecked again.
 */
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System.CodeDom.Compiler;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace LORLEVEX.WpfDriveViews.Views
{
#pragma warning disable IDE1006 // Naming Styles
    public partial class HelpDropDown : UserControl, IComponentConnector
    {
        /// <summary>
        /// Set only by the two-argument constructor; it stays null when the parameterless
        /// constructor is used.
        /// </summary>
        private UDCFramework m_framework;
        private IMultiTool m_tool;

        public HelpDropDown(ITool multiTool, UDCFramework framework)
		{
			// The as cast yields null when the tool is not an IMultiTool, and that null then
			// becomes the data context.
			this.m_tool = multiTool as IMultiTool;
			this.m_framework = framework;
			this.DataContext = this.m_tool;
			// Required to initialize variables
			InitializeComponent();
		}

        /// <summary>
        /// With this constructor there is no framework, so checking the button only opens the menu
        /// and sets no help topic.
        /// </summary>
        public HelpDropDown()
        {
            InitializeComponent();
        }

        private void ToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            // Example: with a framework whose topic is null or empty, an empty topic is set. With
            // a topic present, that topic is used. With no framework, neither branch runs.
            if(this.m_framework.IsNotNull() && 
                this.m_framework.CurrentHelpTopic.IsNullOrEmpty())
            {
                HelpProvider.SetHelpTopic(this.HelpToggleButton, string.Empty);
            }
            else if(this.m_framework.IsNotNull())
            {
                HelpProvider.SetHelpTopic(this.HelpToggleButton, this.m_framework.CurrentHelpTopic);
            }
            // The menu is anchored to the button each time before it is opened.
            this.CM.PlacementTarget = this.HelpToggleButton;
            this.CM.IsOpen = true;
        }

        private void ToggleButton_MouseRightButton(object sender, MouseButtonEventArgs e)
        {
            // Marking the right-click as handled stops it routing any further, so a right-click
            // does not act like a normal click on the toggle.
            e.Handled = true;
        }

        private void CM_Closed(object sender, RoutedEventArgs e)
        {
            // Unchecking here lets the next click raise Checked again and reopen the menu.
            this.HelpToggleButton.IsChecked = false;
        }
    }
#pragma warning restore IDE1006 // Naming Styles
}
