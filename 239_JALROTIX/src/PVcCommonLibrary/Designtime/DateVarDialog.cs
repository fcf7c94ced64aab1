/*
 * Lets the user pick one of two date variable tokens from a drop-down list and exposes the picked
 * token. The constructor binds display/value pairs to the combo box and preselects the caller's
 * token, or the first entry when nothing matches. The OK handler closes with an OK result, and
 * Variable reads the selected value afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JALROTIX.CommonLibrary;

namespace JALROTIX.PVcCommonLibrary.Designtime
{
    public partial class DateVarDialog : Form
    {
        public DateVarDialog(string defaultVar)
        {
            InitializeComponent();

            List<DateVar> dateVarList = new List<DateVar>();
            // Display text comes from localized resources, while the token string is what Variable
            // returns.
            dateVarList.Add(new DateVar(PVcCommonLibraryStrRes.ShortDateFormat, "/*D:S*/"));
            dateVarList.Add(new DateVar(PVcCommonLibraryStrRes.LongDateFormat, "/*D:L*/"));

            // datasource
            DateComboBox.DisplayMember = "Display";
            DateComboBox.ValueMember = "Value";
            DateComboBox.DataSource = dateVarList;

            if (defaultVar != null)
            {
                DateComboBox.SelectedValue = defaultVar;
            }
            
            // deafult value is /*D:S*/
            if (DateComboBox.SelectedIndex < 0)
            {
                // Reached when defaultVar is null or matches no Value, so the dialog opens with
                // the first entry selected.
                DateComboBox.SelectedIndex = 0;
            }
        }

        // Gets the variable selected
        public string Variable
        {
            get { return DateComboBox.SelectedValue as string; }
        }

        void m_OKButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            this.Close();
        }

        // data binding class for the combo box
        private class DateVar
        {
            public DateVar(string display, string value)
            {
                Display = display;
                Value = value;
            }

            public string Display { get; set; }
            public string Value { get; set; }
        }
    }
}
