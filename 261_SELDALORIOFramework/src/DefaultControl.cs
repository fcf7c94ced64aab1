using System.Windows.Forms;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Shown in the module editor in place of a module that has no configuration page: the
    /// module's catalog name alone.
    /// </summary>
    public class DefaultControl : UserControl
    {
        public DefaultControl(string catalogName)
        {
            Controls.Add(new Label { Text = catalogName, AutoSize = true, Padding = new Padding(8) });
        }
    }
}
