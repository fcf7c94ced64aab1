using System.Windows.Controls;

namespace SELDALOR.IOFramework.Variable.View
{
    /// <summary>
    /// Lists a module's variables; the rows come from the data context of the page it sits on.
    /// </summary>
    public partial class VariablesUI : UserControl
    {
        public VariablesUI()
        {
            InitializeComponent();
        }
    }
}
