using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenmeTro;

namespace RADrvWizardControls
{
    /// <summary>
    /// Frame around a parameter control: shows the parameter's description (name) to its left where
    /// there is room, its units to its right, and its number and name as a tool tip.
    /// </summary>
    public class ParameterDescUnits : Panel
    {
        private readonly Label unitsLabel = new Label { AutoSize = true, Name = "unitsLabel" };
        private readonly Label descLabel = new Label { AutoSize = false, Name = "descLabel" };

        public ParameterDescUnits()
        {
            Controls.Add(unitsLabel);
            Controls.Add(descLabel);
        }

        /// <summary>The font of the description.</summary>
        public System.Drawing.Font DescriptionFont
        {
            get { return descLabel.Font; }
            set { descLabel.Font = value; }
        }

        /// <summary>The font of the units.</summary>
        public System.Drawing.Font UnitsFont
        {
            get { return unitsLabel.Font; }
            set { unitsLabel.Font = value; }
        }

        /// <summary>Room kept for an auxiliary error icon beside the units (set by the designer).</summary>
        [DefaultValue(false)]
        public bool AuxEnabled { get; set; }

        public string DescriptionText
        {
            get { return descLabel.Text; }
        }

        private string description;

        /// <summary>The description shown; set, it replaces the parameter's name (empty: the name
        /// again).</summary>
        public string Description
        {
            get { return description ?? descLabel.Text; }
            set
            {
                description = string.IsNullOrEmpty(value) ? null : value;
                if (description != null) descLabel.Text = description;
            }
        }

        /// <summary>Shows the parameter's units and name again (after they changed).</summary>
        public void DeviceContextSet()
        {
            ShowUnits();
        }

        private ParameterID parameterID;

        /// <summary>The parameter described: the one set here, else that of the control inside.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ParameterID ParameterID
        {
            get
            {
                if (parameterID != null) return parameterID;
                IParameterControl pc = ParameterControlInside();
                return pc == null ? new ParameterID() : new ParameterID(pc.PortNumber, pc.ParameterNumber, ParameterType.RealParameter);
            }
            set { parameterID = value; }
        }

        public string UnitsText
        {
            get { return unitsLabel.Text; }
        }

        private string units;

        /// <summary>Units shown in place of the parameter's own; null shows the parameter's.</summary>
        public string Units
        {
            get { return units; }
            set
            {
                units = value;
                if (value != null) unitsLabel.Text = value;
                else ShowUnits();
            }
        }

        private IParameterControl ParameterControlInside()
        {
            Control shown;
            return ParameterControlInside(out shown);
        }

        /// <summary>The parameter control inside (one held by a PopupParameterHolder too) and the
        /// control that shows it.</summary>
        private IParameterControl ParameterControlInside(out Control shown)
        {
            foreach (Control c in Controls)
            {
                shown = c;
                if (c is IParameterControl) return (IParameterControl)c;
                PopupParameterHolder holder = c as PopupParameterHolder;
                if (holder != null && holder.CollapsibleControl is IParameterControl) return (IParameterControl)holder.CollapsibleControl;
            }
            shown = null;
            return null;
        }

        /// <summary>Shows the units of the parameter of the control inside.</summary>
        public void ShowUnits()
        {
            Control c;
            IParameterControl pc = ParameterControlInside(out c);
            CachedParameter cp = pc == null ? null : pc.CachedParameter;
            if (cp == null) return;
            unitsLabel.Text = units ?? (cp.pi.strUnit ?? "").Trim();
            unitsLabel.Location = new Point(c.Right + 4, c.Top + 3);
            descLabel.Text = c.Left > 40 ? description ?? (cp.pi.strName ?? "").Trim() : "";
            descLabel.SetBounds(0, c.Top + 3, Math.Max(c.Left - 5, 0), c.Height - 2);
            RADrvAPIForm form = ParameterControl.FindWizard(this);
            if (form != null) form.WizardToolTip.SetToolTip(c, string.Format("P{0} - {1}", cp.ParameterNumber, (cp.pi.strName ?? "").Trim()));
        }
    }
}
