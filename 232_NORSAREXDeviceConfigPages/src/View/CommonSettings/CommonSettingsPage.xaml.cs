/*
 * Code-behind for the common settings page; the constructor only loads its XAML-defined content.
 */
namespace NORSAREX.DeviceConfigPages.View.CommonSettings
{
    public partial class CommonSettingsPage : ConfigPageBase
    {
        public CommonSettingsPage()
        {
            InitializeComponent();
        }
    }
}
