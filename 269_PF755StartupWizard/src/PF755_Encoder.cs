/*
 * A wizard page that binds encoder setup controls to parameters on one drive port and shows a
 * second encoder group and a homing option only in dual mode. The port constructors call
 * SetupParameters right after InitializeComponent. It points the first group at parameters 1–3
 * and, in dual mode, the second group at 11–13 and the homing check at 20; otherwise it binds the
 * second group to port 0, parameter 0 and hides it. It also fills "..." placeholders in the
 * captions. OnLoad later reads the m_isDual flag that SetupParameters set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenmeTro;

namespace PF755_StartupWizard
{
  public partial class PF755_Encoder : RADrvWizardControls.WizardPage
  {
    #region  Constructors

    /// <summary>
    /// Leaves the designer's port-0 parameter IDs in place, and m_isDual stays false.
    /// </summary>
    public PF755_Encoder()
    {
      InitializeComponent();
    }

    public PF755_Encoder(ParameterID linkedPID, bool dualEncoder)
    {
      InitializeComponent();
      // Only the port of linkedPID is used.
      SetupParameters(linkedPID.Port, dualEncoder);
    }
    public PF755_Encoder(int port, bool dualEncoder)
    {
      InitializeComponent();
      SetupParameters(port, dualEncoder);
    }

    #endregion  // Constructors


    /// <summary>
    /// Written by SetupParameters and read by OnLoad, so setup must run before the page loads for
    /// the homing controls to be shown.
    /// </summary>
    protected bool m_isDual = false;

    protected override void OnLoad(EventArgs e)
    {
      // Returning before base.OnLoad means that without a wizard the base load logic is skipped
      // too.
      if (Wizard == null)
        return;

      base.OnLoad(e);

      if (m_isDual)
      {
        // The chained assignment sets all four properties to true.
        HomingConfigCheck.Visible =
          HomingConfigDU.Visible =
          HomingConfigCheck.Enabled =
          HomingConfigDU.Enabled = true;
      }
    }

    protected void SetupParameters(int port, bool dualEncoder)
    {
      string temps, temps1;

      temps = "";
      temps1 = "";
      m_isDual = dualEncoder;

      // For example, port 4 gives "4 ", which goes into the title.
      temps = port.ToString() + " ";

      // All five checkboxes share parameter 1, and their designer BitNumber values tell them
      // apart.
      E0ConfigCheck0.ParameterID = new ParameterID(port, 1, ParameterType.RealParameter);
      E0ConfigCheck1.ParameterID = new ParameterID(port, 1, ParameterType.RealParameter);
      E0ConfigCheck2.ParameterID = new ParameterID(port, 1, ParameterType.RealParameter);
      E0ConfigCheck4.ParameterID = new ParameterID(port, 1, ParameterType.RealParameter);
      E0ConfigCheck5.ParameterID = new ParameterID(port, 1, ParameterType.RealParameter);
      Enc0PPR.ParameterID = new ParameterID(port, 2, ParameterType.RealParameter);
      F0LossConfigCB.ParameterID = new ParameterID(port, 3, ParameterType.RealParameter);
      Enc0GB.Enabled = Enc0GB.Visible = true;

      if (m_isDual)
      {
        // In dual mode, each "..." in the first group's captions becomes "0 ".
        temps1 = "0 ";

        E1ConfigCheck0.ParameterID = new ParameterID(port, 11, ParameterType.RealParameter);
        E1ConfigCheck1.ParameterID = new ParameterID(port, 11, ParameterType.RealParameter);
        E1ConfigCheck2.ParameterID = new ParameterID(port, 11, ParameterType.RealParameter);
        E1ConfigCheck4.ParameterID = new ParameterID(port, 11, ParameterType.RealParameter);
        E1ConfigCheck5.ParameterID = new ParameterID(port, 11, ParameterType.RealParameter);
        Enc1PPR.ParameterID = new ParameterID(port, 12, ParameterType.RealParameter);
        F1LossConfigCB.ParameterID = new ParameterID(port, 13, ParameterType.RealParameter);
        HomingConfigCheck.ParameterID = new ParameterID(port, 20, ParameterType.RealParameter);
        HomingConfigDU.ParameterID = new ParameterID(port, 20, ParameterType.RealParameter);
        Enc1GB.Enabled = Enc1GB.Visible = true;
      }
      else
      {
        temps1 = "";

        // Port 0, parameter 0 serves as the unbound ID for every second-encoder control.
        ParameterID pid = new ParameterID(0, 0, ParameterType.RealParameter);
        E1ConfigCheck0.ParameterID =
          E1ConfigCheck1.ParameterID =
          E1ConfigCheck2.ParameterID =
          E1ConfigCheck4.ParameterID =
          E1ConfigCheck5.ParameterID =
          Enc1PPR.ParameterID =
          F1LossConfigCB.ParameterID =
          HomingConfigCheck.ParameterID =
          HomingConfigDU.ParameterID = pid;

        E1ConfigDU0.ParameterID =
          E1ConfigDU1.ParameterID =
          E1ConfigDU2.ParameterID =
          E1ConfigDU4.ParameterID =
          E1ConfigDU5.ParameterID =
          Enc1PPRDU.ParameterID =
          F1LossConfigDU.ParameterID =
          HomingConfigDU.ParameterID = pid;

        Enc1GB.Enabled = Enc1GB.Visible = false;
      }

      // Once "..." is replaced, calling SetupParameters again leaves these captions unchanged.
      Enc0GB.Text = Enc0GB.Text.Replace("...", temps1);
      E0ConfigDU0.Description = E0ConfigDU0.Description.Replace("...", temps1);
      Enc0PPRDU.Description = Enc0PPRDU.Description.Replace("...", temps1);
      F0LossConfigDU.Description = F0LossConfigDU.Description.Replace("...", temps1);

      titleLabel.Text = titleLabel.Text.Replace("...", temps);
      // The tree text gets the bare port number, with no trailing space.
      TreeItemText = TreeItemText.Replace("...", port.ToString());
    }
  }
}
