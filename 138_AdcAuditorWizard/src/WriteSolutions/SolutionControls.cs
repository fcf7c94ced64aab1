using System;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using PelreVo;
using ZenmeTro;
using AdcAuditorWizard.Properties;

namespace AdcAuditorWizard.WriteSolutions
{
    /// <summary>
    /// A proposed solution for a failed write on the write-error page: a titled box with its
    /// explanation and, where the solution is an action, a button that carries it out.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SolutionControl : UserControl, IAdcAuditorSolution
    {
        protected readonly GroupBox Box = new GroupBox();
        protected readonly Label Text_ = new Label();
        protected readonly Button Action = new Button();
        protected WriteFailureItem Item;
        protected AdcAuditorForm Form_;
        protected DeviceAccessAdcDt DeviceAccess;

        public SolutionControl(string title, string text, string action)
        {
            Text_.Text = text;
            Text_.Dock = DockStyle.Top;
            Text_.Height = 48;
            Action.Text = action;
            Action.AutoSize = true;
            Action.Dock = DockStyle.Top;
            Action.Visible = action != null;
            Action.Click += (s, e) => OnAction();
            Box.Text = title;
            Box.Dock = DockStyle.Fill;
            Box.Controls.Add(Action);
            Box.Controls.Add(Text_);
            Controls.Add(Box);
            Size = new Size(400, 110);
        }

        public virtual void Init(WriteFailureItem itemFailure)
        {
            Item = itemFailure;
            RADrvAPIForm form;
            WizardPage page;
            RADrvAPIForm.GetWizardAPIFormAndPage(this, out form, out page);
            Form_ = form as AdcAuditorForm;
            DeviceAccess = form == null ? null : form.DeviceAccessObj as DeviceAccessAdcDt;
        }

        protected virtual void OnAction()
        {
        }

        /// <summary>Marks the failure as dealt with, and logs what was done.</summary>
        protected void Edited(string what)
        {
            Item.IsEdited = true;
            if (Form_ != null)
            {
                Form_.AdcInfo.ActionLog.Add(new LogEntry { Description = what, LogType = LogType.Edit });
                Form_.WriteErrorPage.UpdateEdited();
            }
        }
    }

    /// <summary>The drive refused the project's value: the user types another one, which is put
    /// in the project for the next download.</summary>
    public class EditValue : SolutionControl
    {
        private readonly TextBox m_value = new TextBox();

        public EditValue() : base(Resources.Parameter_X, Resources.EditValue_Desc, Resources.SetPar)
        {
            m_value.Dock = DockStyle.Top;
            Box.Controls.Add(m_value);
            m_value.BringToFront();
            Action.BringToFront();
            m_value.TextChanged += (s, e) => Action.Text = string.Format(Resources.SetPar, m_value.Text);
        }

        public override void Init(WriteFailureItem itemFailure)
        {
            base.Init(itemFailure);
            Box.Text = itemFailure.Parameter == null ? itemFailure.Description : string.Format(Resources.Parameter_X, itemFailure.Parameter.Number);
            string text;
            if (itemFailure.Parameter != null && DeviceAccess != null && DeviceAccess.OfflineDA.GetParameterEngineerValueString(itemFailure.Parameter, out text) == 0)
                m_value.Text = text;
            Action.Enabled = itemFailure.Parameter != null && DeviceAccess != null;
        }

        protected override void OnAction()
        {
            if (DeviceAccess.OfflineDA.SetParameterEngineerValueString(Item.Parameter, m_value.Text) != 0)
            {
                MessageBox.Show(string.Format(Resources.Error_write_parm, Item.Parameter.Number) + Environment.NewLine + DeviceAccess.OfflineDA.LastError, Resources.Err_Occurred);
                return;
            }
            Edited(string.Format(Resources.Parameter_X, Item.Parameter.Number) + " = " + m_value.Text);
        }
    }

    /// <summary>The value lies below the minimum that a limit parameter sets on the drive.</summary>
    public class AdjustLimitMin : SolutionControl
    {
        public AdjustLimitMin() : base(Resources.Parameter_X, Resources.AdjustLimitLabelMin, Resources.AdjustLimitEditParmButton) { }

        public override void Init(WriteFailureItem itemFailure)
        {
            base.Init(itemFailure);
            Text_.Text = Limits.Text(DeviceAccess, itemFailure.Parameter, Resources.AdjustLimitLabelMin, true);
        }

        protected override void OnAction() { Limits.Show(DeviceAccess, Item.Parameter); }
    }

    /// <summary>The value lies above the maximum that a limit parameter sets on the drive.</summary>
    public class AdjustLimitMax : SolutionControl
    {
        public AdjustLimitMax() : base(Resources.Parameter_X, Resources.AdjustLimitLabelMax, Resources.AdjustLimitEditParmButton) { }

        public override void Init(WriteFailureItem itemFailure)
        {
            base.Init(itemFailure);
            Text_.Text = Limits.Text(DeviceAccess, itemFailure.Parameter, Resources.AdjustLimitLabelMax, false);
        }

        protected override void OnAction() { Limits.Show(DeviceAccess, Item.Parameter); }
    }

    internal static class Limits
    {
        /// <summary>The limit text: the drive's limit, the project's value, and the parameter's range.</summary>
        public static string Text(DeviceAccessAdcDt da, ParameterID parameter, string format, bool min)
        {
            structFullParameterInfo online, offline;
            if (da == null || parameter == null
                || da.OnlineDA.GetFullParameterDescription(parameter, out online) != 0
                || da.OfflineDA.GetFullParameterDescription(parameter, out offline) != 0)
                return Resources.Err_Occurred;
            string limit, value, low, high;
            da.OnlineDA.ConvertParameterInternalValueToEngineer(parameter, min ? online.nMinValue : online.nMaxValue, out limit);
            da.OnlineDA.ConvertParameterInternalValueToEngineer(parameter, offline.nValue, out value);
            da.OnlineDA.ConvertParameterInternalValueToEngineer(parameter, online.nMinValue, out low);
            da.OnlineDA.ConvertParameterInternalValueToEngineer(parameter, online.nMaxValue, out high);
            return string.Format(format, limit, value, low, high);
        }

        public static void Show(DeviceAccessAdcDt da, ParameterID parameter)
        {
            if (da == null || parameter == null || da.OnlineDA.ShowParameterPropertiesWindow(parameter) != 0)
                MessageBox.Show(Resources.Err_Show_Parm_Prop);
        }
    }

    public class RatingMismatch : SolutionControl
    {
        public RatingMismatch() : base(Resources.DeviceMismatch, Resources.Drive_Rating_Mismatch, null) { }
    }

    public class UpdateDB : SolutionControl
    {
        public UpdateDB() : base(Resources.DeviceMismatch, Resources.UnkWrite + " " + Resources.Contact_Tech_Support, null) { }
    }

    public class Safety_Lock : SolutionControl
    {
        public Safety_Lock() : base(Resources.Unlock_Safety_Card, Resources.Unlock_Safety_Card, null) { }
    }

    public class Safety_Program : SolutionControl
    {
        public Safety_Program() : base(Resources.Set_Safety_Card_Prog, Resources.Set_Safety_Card_Prog, null) { }
    }

    /// <summary>Shown when no known cause matches the failed write.</summary>
    public class DidYouRemember : SolutionControl
    {
        public DidYouRemember() : base(Resources.Err_Occurred, Resources.UnkWrite + " " + Resources.Contact_Tech_Support, null) { }
    }

    /// <summary>A port's automatic device configuration setting that does not suit the drive: its
    /// explanation, and a button that changes the setting as proposed.</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AdcPortCfgWarn : SolutionControl
    {
        private TorvodexConfigInfo m_info;

        public AdcPortCfgWarn() : base(Resources.ConfigWarn, string.Empty, Resources.EnableADC) { }

        public void Init(TorvodexConfigInfo info)
        {
            m_info = info;
            Box.Text = info.Description;
            Text_.Text = info.FullText;
            Action.Enabled = !info.IsEdited;
        }

        protected override void OnAction()
        {
            m_info.Owner.Usage |= m_info.OptionSetting;
            m_info.IsEdited = true;
            Action.Enabled = false;
            WriteErrSolPage page = Parent == null ? null : Parent.Parent as WriteErrSolPage;
            if (page != null) page.UpdateEdited();
        }
    }
}
