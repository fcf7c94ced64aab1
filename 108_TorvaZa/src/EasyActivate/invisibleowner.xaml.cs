using System.Windows;
using System.Windows.Controls;

namespace TorvaZa.EasyActivate
{
    /// <summary>
    /// Interaction logic for InvisibleOwner.xaml
    /// </summary>
    public partial class InvisibleOwner
        : Window
    {
        /// <summary>
        /// Only calls InitializeComponent, so any look or behaviour comes from invisibleowner.xaml.
        /// </summary>
        public InvisibleOwner()
        {
            InitializeComponent();
        }
    }
}
