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
        /// This overload calls base and not this(null), so InitializeComponent never runs and the
        /// switch is not created.
        /// </summary>
        public StatusOutConfig() :
            base(null)
        { }
        public StatusOutConfig(FunctionBlockCtrl parentCtrl) :
            base(parentCtrl)
        {
            InitializeComponent();
        }
    }
}
