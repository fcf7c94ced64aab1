/*
 * Code-behind for a WPF user control; its constructor only loads the markup, and the class adds no
 * logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;
using SELDALOR.IOFramework.Globalization;
using SELDALOR.MSP.ModuleProfileLoader.Base;
using System.Diagnostics.CodeAnalysis;
using SELDALOR.MSP.XamlConfig.Base;
using System.Resources;
using SELDALOR.DataAccessor;
using SELDALOR.MSP.ModuleProfileLoader;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Interaction logic for XAMLModuleGeneralPage.xaml
    /// </summary>
    public partial class XAMLModuleGeneralPage : System.Windows.Controls.UserControl
    {
        public XAMLModuleGeneralPage()
        {
            // InitializeComponent builds the control's elements from the XAML, so any constructor
            // code that uses named elements must come after this call.
            InitializeComponent();
        }
    }
}
