using System.Windows;
using System.Windows.Controls;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for StatusOutConfig.xaml
    /// </summary>
    public partial class StatusOutConfig
    {
        /// <summary>
        /// This overload creates the control without a parent function block.
        /// </summary>
        public StatusOutConfig() :
            this(null)
        { }
        public StatusOutConfig(FunctionBlockCtrl parentCtrl) :
            base(parentCtrl)
        {
            InitializeComponent();
        }
    }
}
