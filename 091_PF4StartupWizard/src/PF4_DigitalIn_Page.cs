/*
 * Binds the drive-parameter controls to the wizard's port and gives each label a tooltip naming
 * its parameter. While the page is shown, a background thread reads parameter 14 every 500 ms and
 * colours the two input indicators from it. OnPageShow starts that thread and OnPageUnshow stops
 * it through CloseThread. The page and the thread share the IndicatorUpdate flag and the
 * IndicatorThread field. Colour changes made from the thread are marshalled to the UI thread by
 * SetBackColorPicBox.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ZenmeTro;
using RADrvWizardControls;
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace PF4StartupWizard
{
    public partial class PF4_DigitalIn_Page : WizardPage
    {
        /// <summary>
        /// Sets no port, so every bound control keeps the PortNumber 0 assigned in
        /// InitializeComponent.
        /// </summary>
        public PF4_DigitalIn_Page()
        {
            this.settingValues = false;
            this.IndicatorUpdate = false;
            this.IndicatorThread = null;
            this.InitializeComponent();
        }

        /// <summary>
        /// The parent must be a PF4StartupWizard, or the cast throws. The PortNumber assignments
        /// must come after InitializeComponent, because it sets each of them to 0.
        /// </summary>
        public PF4_DigitalIn_Page(TreeWizardForm parent)
        {
            this.settingValues = false;
            this.IndicatorUpdate = false;
            this.IndicatorThread = null;
            this.InitializeComponent();
            this.portNumber = ((PF4StartupWizard)parent).m_Port;
            this.digin1ComboBox.PortNumber = this.portNumber;
            this.digin2ComboBox.PortNumber = this.portNumber;
            this.preset0TextBox.PortNumber = this.portNumber;
            this.preset1TextBox.PortNumber = this.portNumber;
            this.preset2TextBox.PortNumber = this.portNumber;
            this.preset3TextBox.PortNumber = this.portNumber;
            this.stopComboBox.PortNumber = this.portNumber;
            this.startComboBox.PortNumber = this.portNumber;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Skips the cast of base.Wizard to RADrvAPIForm and the parameter lookups, and only
            // runs the base load.
            if (base.DesignMode)
            {
                base.OnLoad(e);
                return;
            }
            // Shrinks the bordered picture boxes to 2 px high so each draws as a thin rule.
            this.line1.Height = 2;
            this.line2.Height = 2;
            this.line3.Height = 2;
            this.line4.Height = 2;
            this.line5.Height = 2;
            this.line6.Height = 2;
            ((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.startLabel, "[P36 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 36).pi.strName + "]");
            ((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.stopLabel, "[P37 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 37).pi.strName + "]");
            ((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.digin1Label, "[P51 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 51).pi.strName + "]");
            ((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.digin2Label, "[P52 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 52).pi.strName + "]");
            ((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.preset0Label, "[P70 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 70).pi.strName + "]");
            ((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.preset1Label, "[P71 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 71).pi.strName + "]");
            ((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.preset2Label, "[P72 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 72).pi.strName + "]");
            ((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.preset3Label, "[P73 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, 73).pi.strName + "]");
            // Each tooltip above shows the parameter number and its cached name. For example,
            // startLabel gets "[P36 - " plus the name of parameter 36 on this port and "]". Dirty
            // is cleared afterwards, so setting up the page leaves it unmodified.
            base.Dirty = false;
            base.OnLoad(e);
        }

        public override void InitializePageParameters()
        {
            base.InitializePageParameters();
        }

        /// <summary>
        /// Runs on the indicator thread until IndicatorUpdate goes false. The last character of
        /// parameter 14's string drives DigIn1 and the one before it drives DigIn2; '0' gives
        /// Silver and any other character gives LimeGreen. For "0010", DigIn1 turns Silver and
        /// DigIn2 turns LimeGreen.
        /// </summary>
        protected void IndicatorUpdater()
        {
            string text = "";
            while (this.IndicatorUpdate)
            {
                if (base.DeviceAccessObj.GetParameterEngineerValueString(this.portNumber, 14, out text) == 0)
                {
                    PictureBox indicator;
                    if (Operators.CompareString(Conversions.ToString(text[text.Length - 1]), "0", false) == 0)
                    {
                        indicator = this.DigIn1Indicator;
                        // A property can't be passed by ref, so the indicator is copied to a local
                        // and written back afterwards.
                        this.SetBackColorPicBox(ref indicator, Color.Silver);
                        this.DigIn1Indicator = indicator;
                    }
                    else
                    {
                        indicator = this.DigIn1Indicator;
                        this.SetBackColorPicBox(ref indicator, Color.LimeGreen);
                        this.DigIn1Indicator = indicator;
                    }
                    if (Operators.CompareString(Conversions.ToString(text[text.Length - 2]), "0", false) == 0)
                    {
                        indicator = this.DigIn2Indicator;
                        this.SetBackColorPicBox(ref indicator, Color.Silver);
                        this.DigIn2Indicator = indicator;
                    }
                    else
                    {
                        indicator = this.DigIn2Indicator;
                        this.SetBackColorPicBox(ref indicator, Color.LimeGreen);
                        this.DigIn2Indicator = indicator;
                    }
                    // Sleeps only after a successful read. A failed read ends the loop through the
                    // else branch instead.
                    Thread.Sleep(500);
                }
                else
                {
                    // Clears the flag so the loop exits, and shows LastError only when it is
                    // non-empty.
                    this.IndicatorUpdate = false;
                    if (base.DeviceAccessObj.LastError.Length > 0)
                    {
                        Interaction.MsgBox(base.DeviceAccessObj.LastError, MsgBoxStyle.OkOnly, null);
                    }
                }
            }
        }

        /// <summary>
        /// Off the UI thread, the method re-invokes itself there through the delegate. Invoke
        /// blocks the calling thread until the UI thread runs it. If the page's handle isn't
        /// created yet, the colour change is dropped.
        /// </summary>
        protected void SetBackColorPicBox(ref PictureBox pic, Color ToColor)
        {
            if (pic.InvokeRequired)
            {
                if (base.IsHandleCreated)
                {
                    base.Invoke(new SetBackColorPicBox_Del(this.SetBackColorPicBox), new object[]
                    {
                        pic,
                        ToColor
                    });
                }
            }
            else
            {
                pic.BackColor = ToColor;
            }
        }

        /// <summary>
        /// Clearing the flag first lets the loop end at its next check. Join waits up to 1000 ms,
        /// twice the loop's sleep, before falling back to Abort, and any exception from Abort is
        /// discarded. The field is nulled so the next OnPageShow starts a new thread.
        /// </summary>
        public void CloseThread()
        {
            this.IndicatorUpdate = false;
            if (this.IndicatorThread != null)
            {
                if (!this.IndicatorThread.Join(1000))
                {
                    try
                    {
                        this.IndicatorThread.Abort();
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                }
                this.IndicatorThread = null;
            }
        }

        /// <summary>
        /// The flag is set before the null check. If a thread already exists, no new one is
        /// started.
        /// </summary>
        public override void OnPageShow()
        {
            this.IndicatorUpdate = true;
            if (this.IndicatorThread == null)
            {
                this.IndicatorThread = new Thread(new ThreadStart(this.IndicatorUpdater));
                // Copies the page's UI culture to the new thread, so culture-dependent work on
                // that thread matches the page.
                this.IndicatorThread.CurrentUICulture = CultureInfo.CurrentUICulture;
                this.IndicatorThread.Start();
            }
        }

        public override void OnPageUnshow()
        {
            this.CloseThread();
        }

        /// <summary>
        /// Matches SetBackColorPicBox's signature, including the ref parameter, so Invoke can call
        /// it.
        /// </summary>
        protected delegate void SetBackColorPicBox_Del(ref PictureBox pic, Color ToColor);

    }
}
