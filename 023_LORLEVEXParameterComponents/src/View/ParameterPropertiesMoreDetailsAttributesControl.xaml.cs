/*
 * Code-behind for the attributes details view of parameter properties. It only loads its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.ParameterComponents.View
{
    public partial class ParameterPropertiesMoreDetailsAttributesControl : UserControl
    {
        #region Constructors

        public ParameterPropertiesMoreDetailsAttributesControl()
        {
            InitializeComponent();
        }

        #endregion
    }
}
