/*
 * Code-behind for the muting page; the constructor only loads its XAML content.
 */
namespace NORSAREX.DeviceConfigPages.View.Functionalities
{
    public partial class MutingPage : ConfigPageBase
    {
        public MutingPage()
        {
            InitializeComponent();
        }
    }
}
