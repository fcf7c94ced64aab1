using System.Windows;
using System.Windows.Controls;
using TORLELIX.Logger;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Globalization;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// The control for Function Block Header that contains IOPincontainer, Image description, label description and labelformat.
    /// </summary>
    public partial class FunctionBlockHeaderCtrl : UserControl
    {
        #region Constructors

        /// <summary>
        /// Content is built entirely in XAML.
        /// </summary>
        public FunctionBlockHeaderCtrl()
        {
            InitializeComponent();
        }

        #endregion
    }
}
