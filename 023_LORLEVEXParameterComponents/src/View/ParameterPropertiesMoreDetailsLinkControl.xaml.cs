/*
 * Code-behind for the link details view of parameter properties, which only loads its XAML.
 */
using System.Windows.Controls;

namespace LORLEVEX.ParameterComponents.View
{
    public partial class ParameterPropertiesMoreDetailsLinkControl : UserControl
    {
        #region Constructors

        public ParameterPropertiesMoreDetailsLinkControl()
        {
            InitializeComponent();  
        }

        #endregion

    }
}
