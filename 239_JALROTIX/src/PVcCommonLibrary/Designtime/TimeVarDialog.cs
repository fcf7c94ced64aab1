using System.Windows.Forms;

namespace JALROTIX.PVcCommonLibrary.Designtime
{
    /// <summary>
    /// Inserts the time variable /*T*/, the one time format the variable text knows.
    /// </summary>
    public class TimeVarDialog : Form
    {
        private const string VAR_TIME = "/*T*/";

        public TimeVarDialog(string defaultVar)
        {
            ComboBox timeComboBox = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
            timeComboBox.Items.Add(VAR_TIME);
            timeComboBox.SelectedIndex = 0;
            VarDialogLayout.Build(this, timeComboBox, true);
        }

        public string Variable
        {
            get { return VAR_TIME; }
        }
    }
}
