using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;

namespace PF755_StartupWizard
{
    /// <summary>
    /// Chooses the drive's time zone from the drive's list. The custom zone (list ID -1) takes its
    /// standard and daylight bias (minutes to add to local time to get UTC) from the boxes below.
    /// </summary>
    public class PF755_DateTime_SetTimeZone : Form
    {
        private readonly ListBox zoneList = new ListBox { Location = new Point(8, 8), Size = new Size(380, 200) };
        private readonly Label standardLabel = new Label { Text = "Custom standard bias (min)", Location = new Point(8, 218), Size = new Size(200, 20) };
        private readonly NumericUpDown standardBias = new NumericUpDown { Location = new Point(212, 216), Size = new Size(80, 22), Minimum = -1440, Maximum = 1440 };
        private readonly Label daylightLabel = new Label { Text = "Custom daylight bias (min)", Location = new Point(8, 246), Size = new Size(200, 20) };
        private readonly NumericUpDown daylightBias = new NumericUpDown { Location = new Point(212, 244), Size = new Size(80, 22), Minimum = -1440, Maximum = 1440 };
        private readonly Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(228, 280), Size = new Size(75, 24) };
        private readonly Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(312, 280), Size = new Size(75, 24) };
        private readonly List<PF755_DateTime.TimeZoneListItem> zones;
        private RA_TIME_ZONE_DATA custom;

        public PF755_DateTime_SetTimeZone(RA_TIME_ZONE_DATA customTimeZone, List<PF755_DateTime.TimeZoneListItem> timeZones, short activeIndex)
        {
            Text = "Set Time Zone";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(396, 312);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { zoneList, standardLabel, standardBias, daylightLabel, daylightBias, okButton, cancelButton });
            zones = timeZones;
            custom = customTimeZone;
            foreach (PF755_DateTime.TimeZoneListItem zone in zones) zoneList.Items.Add(zone.TimeZoneName);
            if (activeIndex >= 0 && activeIndex < zoneList.Items.Count) zoneList.SelectedIndex = activeIndex;
            standardBias.Value = customTimeZone.StandardBias;
            daylightBias.Value = customTimeZone.DaylightBias;
            zoneList.SelectedIndexChanged += (s, e) => ShowCustom();
            ShowCustom();
        }

        private bool CustomSelected
        {
            get { return zoneList.SelectedIndex >= 0 && zones[zoneList.SelectedIndex].TimeZoneID == -1; }
        }

        private void ShowCustom()
        {
            standardBias.Enabled = daylightBias.Enabled = CustomSelected;
            okButton.Enabled = zoneList.SelectedIndex >= 0;
        }

        /// <summary>The zone chosen (its index in the list) and the custom zone's data, changed
        /// when the custom zone is chosen with other biases.</summary>
        public void GetSelection(out RA_TIME_ZONE_DATA customTimeZone, out short index, out bool isCustomTimeZoneChanged)
        {
            index = (short)zoneList.SelectedIndex;
            customTimeZone = custom;
            isCustomTimeZoneChanged = false;
            if (!CustomSelected) return;
            customTimeZone.StandardBias = (short)standardBias.Value;
            customTimeZone.DaylightBias = (short)daylightBias.Value;
            isCustomTimeZoneChanged = customTimeZone.StandardBias != custom.StandardBias || customTimeZone.DaylightBias != custom.DaylightBias;
        }
    }

    /// <summary>Enters a date and time for the drive's clock, in the drive's time zone.</summary>
    public class PF755_DateTime_SetDevTime : Form
    {
        private readonly DateTimePicker datePicker = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(8, 8), Size = new Size(140, 22) };
        private readonly DateTimePicker timePicker = new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true, Location = new Point(156, 8), Size = new Size(120, 22) };
        private readonly Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(120, 44), Size = new Size(75, 24) };
        private readonly Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(202, 44), Size = new Size(75, 24) };

        public PF755_DateTime_SetDevTime(DateTime current)
        {
            Text = "Set Device Time";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(286, 76);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { datePicker, timePicker, okButton, cancelButton });
            datePicker.Value = timePicker.Value = current;
        }

        /// <summary>The date and time entered.</summary>
        public DateTime NewDateTime
        {
            get { return datePicker.Value.Date + timePicker.Value.TimeOfDay; }
        }
    }
}
