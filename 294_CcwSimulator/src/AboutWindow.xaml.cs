using System.Windows;

namespace Ccw.Simulator
{
    /// <summary>
    /// The simulator's name, version (added to the subtitle by the caller), company and copyright.
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
        }
    }
}
