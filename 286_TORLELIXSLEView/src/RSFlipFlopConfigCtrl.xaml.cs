/*
 * Sets up its XAML-defined content and hands an optional parent FunctionBlockCtrl to the base; the
 * parameterless overload passes null instead.
 */
using System.Windows;
using System.Windows.Controls;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for RSFlipFlopConfigCtrl.xaml
    /// </summary>
    public partial class RSFlipFlopConfigCtrl
    {
        public RSFlipFlopConfigCtrl() :
            this(null)
        { }
        public RSFlipFlopConfigCtrl(FunctionBlockCtrl parentCtrl) :
            base(parentCtrl)
        {
            InitializeComponent();
        }
    }
}
