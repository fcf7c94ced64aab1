/*
 * A wizard page for assigning functions to six digital inputs and editing seven preset values. The
 * inputs use combo boxes bound to parameters 361 to 366, and the presets use text boxes bound to
 * parameters 101 to 107. OnLoad sets tooltips and subscribes to changes of parameter 190, which
 * re-run IsPageLegal. IsPageLegal picks Hz or RPM unit labels, then calls SetType2Error, which
 * checks the six selections against conflict rules and posts the messages on the terminal block
 * picture. While the page is shown, a background thread polls parameter 216 every half second and
 * colours six indicator boxes, marshalling each change to the UI thread; OnPageUnshow stops it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using RADrvWizardControls;

namespace PF70ECStartupWizard
{
    public partial class PF70_PF70EC_DigitalIn_Page : WizardPage
    {
        
        #region "Construction & Destruction"
        
        /// <summary>
        /// Leaves PageWithParam190 null, so any direction warning from SetType2Error carries no
        /// text naming where parameter 190 is set.
        /// </summary>
        public PF70_PF70EC_DigitalIn_Page()
        {
            
            //This call is required by the Windows Form Designer.
            InitializeComponent();
    
        }
        
        /// <summary>
        /// Takes the wizard page that edits parameter 190, so SetType2Error can name that page's
        /// tree item in its direction warnings.
        /// </summary>
        public PF70_PF70EC_DigitalIn_Page(RADrvWizardControls.WizardPage p190Page)
        {
            
            // Stored before InitializeComponent, so the field is already set if a
            // SelectedIndexChanged handler wired by the control setters runs during control setup.
            PageWithParam190 = p190Page;
            InitializeComponent();
    
        }

        #endregion

        // Local storage for page specific Control data
        protected bool settingValues;     // Flags to skip events that set values.
        /// <summary>
        /// Loop flag for IndicatorUpdater. OnPageShow sets it true; CloseThread clears it, and so
        /// does a failed read of parameter 216. The polling thread reads it on every pass.
        /// </summary>
        protected bool IndicatorUpdate;
        /// <summary>
        /// The polling thread, or null when none is held. OnPageShow creates a thread only when
        /// this is null, and CloseThread resets it to null after stopping the thread.
        /// </summary>
        protected Thread IndicatorThread;
        /// <summary>
        /// The page passed to the second constructor; null when the default constructor was used.
        /// </summary>
        protected WizardPage PageWithParam190;

        #region "Event Handlers"

        /// <summary>
        /// Its signature matches SetBackColorPicBox, so Invoke can call that method again on the
        /// page's UI thread with the same arguments.
        /// </summary>
        protected delegate void SetBackColorPicBox_Del(ref PictureBox pic, Color ToColor);
        /// <summary>
        /// Runtime setup: thins the wiring lines, adds tooltips naming each parameter from the
        /// wizard's parameter cache, and hooks parameter 190 changes. All of it is skipped in the
        /// designer.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            
            // In the designer there is no wizard or parameter cache to query, so only the base
            // load runs.
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            // Forces each wiring line to 2 pixels high at run time. With the FixedSingle border
            // set in InitializeComponent, each line shows as a thin rule whatever size the
            // resources give it.
            line1.Height = 2;
            line2.Height = 2;
            line3.Height = 2;
            line4.Height = 2;
            line5.Height = 2;
            line6.Height = 2;
            line7.Height = 2;
            line8.Height = 2;
            line9.Height = 2;

            //Load Tooltips...
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(digin1Label, "[P361 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 361).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(digin2Label, "[P362 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 362).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(digin3Label, "[P363 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 363).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(digin4Label, "[P364 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 364).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(digin5Label, "[P365 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 365).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(digin6Label, "[P366 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 366).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(rev2wire, My.Resources.PF70_PF70EC_DigitalIn_Page2.ReverseEnabled2);
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(rev3wire, My.Resources.PF70_PF70EC_DigitalIn_Page2.ReverseEnabled3);
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(nonrev2wire, My.Resources.PF70_PF70EC_DigitalIn_Page2.ReverseDisabled2);
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(nonrev3wire, My.Resources.PF70_PF70EC_DigitalIn_Page2.ReverseDisabled3);
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(preset1Label, "[P101 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 101).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(preset2Label, "[P102 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 102).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(preset3Label, "[P103 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 103).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(preset4Label, "[P104 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 104).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(preset5Label, "[P105 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 105).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(preset6Label, "[P106 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 106).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(preset7Label, "[P107 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 107).pi.strName + "]");

            ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 190).ParameterValueChangeEvent += new ParameterValueEventHandler(cp_ParameterValueChangeEvent);

            // Cleared after the tooltip and event setup, so loading the page leaves it marked as
            // unchanged.
            Dirty = false;
            base.OnLoad(e);
            
        }
    
        /// <summary>
        /// Runs whenever the cached parameter 190 changes, so the direction-mode warnings in
        /// SetType2Error follow edits made on another page.
        /// </summary>
        protected void cp_ParameterValueChangeEvent(object sender, ParameterValueEventArgs e)
        {
            // The boolean result is discarded; what matters here are the side effects: the unit
            // labels and the error provider text.
            IsPageLegal();
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Returns false until the page is loaded and true while a preset button is filling the
        /// combo boxes. Otherwise it refreshes the unit labels and returns the result of
        /// SetType2Error.
        /// </summary>
        public override bool IsPageLegal()
        {
            // Before load, the controls and wizard cache may not be ready, so the page is reported
            // as not legal.
            if (!WizardPageLoaded)
                return false;

            // If Setting properties in page, just leave, it'll be validated later
            if (settingValues)
                return true;

            // Set Units Based on Control Method...
            int oFamily;
            // The family code decides whether parameter 79 is consulted at all.
            DeviceAccessObj.GetFamilyCode(portNumber, out oFamily);
            int outputValue;
            // Only families 104, 105 and 106 read parameter 79; every other family uses 0, which
            // leads to Hz. Both sides of each | are evaluated, which is harmless for these
            // comparisons.
            if ((oFamily == 104) | (oFamily == 105) | (oFamily == 106))
            {
                outputValue = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 79).pi.nValue;
            }
            else
            {
                outputValue = 0;
            }

            // Values 0 and 2 give Hz labels; any other value gives RPM. For example, family 105
            // with P79 = 1 shows RPM, while family 104 with P79 = 2 shows Hz.
            if ((outputValue == 0) | (outputValue == 2))
            {
                preset1Label2.Text = My.Resources.PF70_PF70EC_DigitalIn_Page2.Hz;
                preset2Label2.Text = My.Resources.PF70_PF70EC_DigitalIn_Page2.Hz;
                preset3Label2.Text = My.Resources.PF70_PF70EC_DigitalIn_Page2.Hz;
                preset4Label2.Text = My.Resources.PF70_PF70EC_DigitalIn_Page2.Hz;
                preset5Label2.Text = My.Resources.PF70_PF70EC_DigitalIn_Page2.Hz;
                preset6Label2.Text = My.Resources.PF70_PF70EC_DigitalIn_Page2.Hz;
                preset7Label2.Text = My.Resources.PF70_PF70EC_DigitalIn_Page2.Hz;
            }
            else
            {
                preset1Label2.Text = My.Resources.PF70_PF70EC_DigitalIn_Page2.RPM;
                preset2Label2.Text = My.Resources.PF70_PF70EC_DigitalIn_Page2.RPM;
                preset3Label2.Text = My.Resources.PF70_PF70EC_DigitalIn_Page2.RPM;
                preset4Label2.Text = My.Resources.PF70_PF70EC_DigitalIn_Page2.RPM;
                preset5Label2.Text = My.Resources.PF70_PF70EC_DigitalIn_Page2.RPM;
                preset6Label2.Text = My.Resources.PF70_PF70EC_DigitalIn_Page2.RPM;
                preset7Label2.Text = My.Resources.PF70_PF70EC_DigitalIn_Page2.RPM;
            }
            // The base result is ignored; legality is decided only by the conflict check below.
            base.IsPageLegal();

            // Also refreshes the error icon on TerminalBlock as a side effect.
            return SetType2Error();

        }

        /// <summary>
        /// No page-specific setup is needed; this only forwards to the base class.
        /// </summary>
        public override void InitializePageParameters()
        {
            
            base.InitializePageParameters();
    
        }

        /// <summary>
        /// Body of the background polling thread. It reads parameter 216 as a string of digits and
        /// maps its last six characters to the six indicator boxes. It stops when IndicatorUpdate
        /// goes false or when a read fails.
        /// </summary>
        protected void IndicatorUpdater()
        {
            // Filled by each successful read of parameter 216.
            string vString = "";
            // The flag is checked once per pass. After CloseThread clears it, the loop ends after
            // at most the current 500 ms sleep, which lies within CloseThread's 1000 ms join.
            while (IndicatorUpdate)
            {
                // A return of 0 means the read succeeded; any other code takes the error branch
                // below.
                if (DeviceAccessObj.GetParameterEngineerValueString(portNumber, 216, out vString) == 0)
                {
                    // PictureBox properties cannot be passed by ref, so each indicator is copied
                    // into this local, passed, and written back through its property.
                    PictureBox colorFlag;
                    // The rightmost character is input 1 and each step left is the next input, up
                    // to input 6 at Length - 6. For example, "000101" lights inputs 1 and 3 in
                    // LimeGreen and leaves 2, 4, 5 and 6 Silver. The string must hold at least six
                    // characters, and any character other than '0' counts as on.
                    if (vString[vString.Length - 1] == '0')
                    {
                        colorFlag = DigIn1Indicator;
                        SetBackColorPicBox(ref colorFlag, Color.Silver);
                        // Writes back the same reference; the property setter only stores it.
                        DigIn1Indicator = colorFlag;
                    }
                    else
                    {
                        colorFlag = DigIn1Indicator;
                        SetBackColorPicBox(ref colorFlag, Color.LimeGreen);
                        DigIn1Indicator = colorFlag;
                    }
                    if (vString[vString.Length - 2] == '0')
                    {
                        colorFlag = DigIn2Indicator;
                        SetBackColorPicBox(ref colorFlag, Color.Silver);
                        DigIn2Indicator = colorFlag;
                    }
                    else
                    {
                        colorFlag = DigIn2Indicator;
                        SetBackColorPicBox(ref colorFlag, Color.LimeGreen);
                        DigIn2Indicator = colorFlag;

                    }
                    if (vString[vString.Length - 3] == '0')
                    {
                        colorFlag = DigIn3Indicator;
                        SetBackColorPicBox(ref colorFlag, Color.Silver);
                        DigIn3Indicator = colorFlag;
                    }
                    else
                    {
                        colorFlag = DigIn3Indicator;
                        SetBackColorPicBox(ref colorFlag, Color.LimeGreen);
                        DigIn3Indicator = colorFlag;
                    }
                    if (vString[vString.Length - 4] == '0')
                    {
                        colorFlag = DigIn4Indicator;
                        SetBackColorPicBox(ref colorFlag, Color.Silver);
                        DigIn4Indicator = colorFlag;
                    }
                    else
                    {
                        colorFlag = DigIn4Indicator;
                        SetBackColorPicBox(ref colorFlag, Color.LimeGreen);
                        DigIn4Indicator = colorFlag;
                    }
                    if (vString[vString.Length - 5] == '0')
                    {
                        colorFlag = DigIn5Indicator;
                        SetBackColorPicBox(ref colorFlag, Color.Silver);
                        DigIn5Indicator = colorFlag;
                    }
                    else
                    {
                        colorFlag = DigIn5Indicator;
                        SetBackColorPicBox(ref colorFlag, Color.LimeGreen);
                        DigIn5Indicator = colorFlag;
                    }
                    if (vString[vString.Length - 6] == '0')
                    {
                        colorFlag = DigIn6Indicator;
                        SetBackColorPicBox(ref colorFlag, Color.Silver);
                        DigIn6Indicator = colorFlag;
                    }
                    else
                    {
                        colorFlag = DigIn6Indicator;
                        SetBackColorPicBox(ref colorFlag, Color.LimeGreen);
                        DigIn6Indicator = colorFlag;
                    }


                    // Only successful reads sleep, so the indicators refresh about twice a second.
                    Thread.Sleep(500);
                }
                else
                {
                    // A failed read ends the loop and the thread. IndicatorThread stays non-null,
                    // so OnPageShow will not start a new thread until CloseThread has reset it.
                    IndicatorUpdate = false;
                    // Shows the device error message, if there is one, from the polling thread
                    // itself.
                    if (DeviceAccessObj.LastError.Length > 0)
                    {
                        // The message box blocks this thread until the user dismisses it.
                        Interaction.MsgBox(DeviceAccessObj.LastError, MsgBoxStyle.OkOnly);
                    }

                }
            }
        }

        /// <summary>
        /// Sets a picture box's background colour from any thread. Off the UI thread it re-enters
        /// itself through Invoke, which blocks the caller until the UI thread has applied the
        /// colour.
        /// </summary>
        protected void SetBackColorPicBox(ref PictureBox pic, Color ToColor)
        {
            if (pic.InvokeRequired)
            {
                // Invoke needs a window handle. Before the handle exists, or after it is gone, the
                // update is silently dropped instead of throwing.
                if (IsHandleCreated)
                    Invoke(new SetBackColorPicBox_Del(SetBackColorPicBox), new object[] { pic, ToColor });
            }
            else
            {
                // Already on the control's thread, so the colour is set directly.
                pic.BackColor = ToColor;
            }
        }

        /// <summary>
        /// Stops polling: it clears the loop flag, waits for the thread, and releases the reference
        /// so the next OnPageShow starts a fresh thread.
        /// </summary>
        public void CloseThread()
        {
            // Cleared first so a normally running loop exits on its next check.
            IndicatorUpdate = false;
            if (IndicatorThread != null)
            {
                // Wait up to a second to exit normally. Abort after that.
                if (!IndicatorThread.Join(1000))
                {
                    // Abort is the fallback after the one-second wait; any exception it raises is
                    // swallowed so page hiding continues.
                    try { IndicatorThread.Abort(); }
                    catch 
                    { }
                }
                // Reset even after an abort, so OnPageShow's null check will create a new thread.
                IndicatorThread = null;
            }

        }

        /// <summary>
        /// Starts indicator polling when the wizard shows this page.
        /// </summary>
        public override void OnPageShow()
        {
            // Set before the thread starts so the loop condition is true on its first check.
            IndicatorUpdate = true;
            // If a thread is still held, no second one is started. This is the case after a failed
            // read until the page is hidden.
            if (IndicatorThread == null)
            {
                IndicatorThread = new Thread(IndicatorUpdater);
                // Gives the polling thread the page's UI culture, so culture-dependent work there
                // matches the UI thread.
                IndicatorThread.CurrentUICulture = CultureInfo.CurrentUICulture;
                IndicatorThread.Start();
            }

        }

        /// <summary>
        /// Stops the polling thread when the page is hidden, so no background reads continue.
        /// </summary>
        public override void OnPageUnshow()
        {
            CloseThread();

        }

        /// <summary>
        /// Counts how many of the six input combo boxes currently hold the enum value index, giving
        /// 0 to 6. For example, if inputs 2 and 5 both select enum 15, NumSelected(15) returns 2.
        /// EnumValue is read by late binding by name, and the comparison uses binary (not text)
        /// compare.
        /// </summary>
        protected int NumSelected(int index)
        {
            // Boxes with no selection add nothing.
            int retVal = 0;

            // A SelectedIndex of -1 means no selection; skipping it avoids reading EnumValue from
            // a null item.
            if (digin1ComboBox.SelectedIndex >= 0)
                if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(digin1ComboBox.SelectedItem, null, "EnumValue", new object[] {}, null, null, null), index, false))
                    retVal++;
            if (digin2ComboBox.SelectedIndex >= 0)
                if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(digin2ComboBox.SelectedItem, null, "EnumValue", new object[] {}, null, null, null), index, false))
                    retVal++;
            if (digin3ComboBox.SelectedIndex >= 0)
                if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(digin3ComboBox.SelectedItem, null, "EnumValue", new object[] {}, null, null, null), index, false))
                    retVal++;
            if (digin4ComboBox.SelectedIndex >= 0)
                if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(digin4ComboBox.SelectedItem, null, "EnumValue", new object[] {}, null, null, null), index, false))
                    retVal++;
            if (digin5ComboBox.SelectedIndex >= 0)
                if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(digin5ComboBox.SelectedItem, null, "EnumValue", new object[] {}, null, null, null), index, false))
                    retVal++;
            if (digin6ComboBox.SelectedIndex >= 0)
                if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(digin6ComboBox.SelectedItem, null, "EnumValue", new object[] {}, null, null, null), index, false))
                    retVal++;

            // Used by SetType2Error both as a presence test (> 0) and as a duplicate test (> 1).
            return retVal;

        }

        /// <summary>
        /// Fills all six inputs with a fixed layout. SelectedIndex is a position in each combo's
        /// item list, not an enum value, so these presets depend on the order of the items loaded
        /// into each combo.
        /// </summary>
        protected void rev2wire_Click(object sender, EventArgs e)
        {
            // This flag only short-circuits IsPageLegal. The SelectedIndexChanged handler calls
            // SetType2Error directly, so each assignment below still re-runs the conflict check.
            settingValues = true;
            digin1ComboBox.SelectedIndex = 8;
            digin2ComboBox.SelectedIndex = 9;
            digin3ComboBox.SelectedIndex = 18;
            digin4ComboBox.SelectedIndex = 15;
            digin5ComboBox.SelectedIndex = 16;
            digin6ComboBox.SelectedIndex = 17;
            // Cleared before the final check so IsPageLegal does the full work.
            settingValues = false;
            // One full pass after all six boxes are set, updating the unit labels and the error
            // text for the final combination.
            IsPageLegal();
        }

        /// <summary>
        /// Same pattern as rev2wire_Click. Inputs 1 to 3 take positions 4, 5 and 6; inputs 4 to 6
        /// take the same positions as the other presets.
        /// </summary>
        protected void rev3wire_Click(object sender, EventArgs e)
        {
            settingValues = true;
            digin1ComboBox.SelectedIndex = 4;
            digin2ComboBox.SelectedIndex = 5;
            digin3ComboBox.SelectedIndex = 6;
            digin4ComboBox.SelectedIndex = 15;
            digin5ComboBox.SelectedIndex = 16;
            digin6ComboBox.SelectedIndex = 17;
            settingValues = false;
            IsPageLegal();
        }

        /// <summary>
        /// Same pattern, with inputs 1 to 3 at positions 0, 7 and 18.
        /// </summary>
        protected void nonrev2wire_Click(object sender, EventArgs e)
        {
            settingValues = true;
            digin1ComboBox.SelectedIndex = 0;
            digin2ComboBox.SelectedIndex = 7;
            digin3ComboBox.SelectedIndex = 18;
            digin4ComboBox.SelectedIndex = 15;
            digin5ComboBox.SelectedIndex = 16;
            digin6ComboBox.SelectedIndex = 17;
            settingValues = false;
            IsPageLegal();
        }

        /// <summary>
        /// Same pattern, with inputs 1 to 3 at positions 4, 5 and 18.
        /// </summary>
        protected void nonrev3wire_Click(object sender, EventArgs e)
        {
            settingValues = true;
            digin1ComboBox.SelectedIndex = 4;
            digin2ComboBox.SelectedIndex = 5;
            digin3ComboBox.SelectedIndex = 18;
            digin4ComboBox.SelectedIndex = 15;
            digin5ComboBox.SelectedIndex = 16;
            digin6ComboBox.SelectedIndex = 17;
            settingValues = false;
            IsPageLegal();
        }

        /// <summary>
        /// Builds a multi-line message from rule checks on the enum values chosen across all six
        /// inputs. The rules cover forbidden pairs, values allowed at most once, enum 5 requiring
        /// enum 4, and direction warnings when P190 is 1 or 2. It posts the message on
        /// TerminalBlock through the wizard's error provider and returns true only when no rule
        /// fired.
        /// </summary>
        protected bool SetType2Error()
        {

            ((RADrvAPIForm)Wizard).WizardErrorProvider.SetIconAlignment(TerminalBlock, ErrorIconAlignment.TopRight);
            // Each triggered rule appends one formatted line ending in Environment.NewLine.
            // Display text is looked up in digin1ComboBox's items via FindEnum for every input.
            string retVal = "";

            // Invalid pairs
            if(NumSelected(20) > 0 & NumSelected(21) > 0)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.NotValidCombo, 
                    NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(20)], null, "EnumText", new object[] {}, null, null, null), 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(21)]) + Environment.NewLine;

            // A pair rule fires when both values appear anywhere across the six inputs. Since one
            // box holds a single value, this always means two different inputs. The first value is
            // shown by its EnumText; the second is formatted from the item object itself.
            if (NumSelected(20) > 0 & NumSelected(22) > 0)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.NotValidCombo, 
                    NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(20)], null, "EnumText", new object[] {}, null, null, null), 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(22)]) + Environment.NewLine;

            if (NumSelected(10) > 0 & NumSelected(11) > 0)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.NotValidCombo, 
                    NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(10)], null, "EnumText", new object[] {}, null, null, null), 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(11)]) + Environment.NewLine;

            if (NumSelected(10) > 0 & NumSelected(12) > 0)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.NotValidCombo, 
                    NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(10)], null, "EnumText", new object[] {}, null, null, null), 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(12)]) + Environment.NewLine;

            if (NumSelected(11) > 0 & NumSelected(6) > 0)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.NotValidCombo, 
                    NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(11)], null, "EnumText", new object[] {}, null, null, null), 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(6)]) + Environment.NewLine;

            if (NumSelected(12) > 0 & NumSelected(6) > 0)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.NotValidCombo, 
                    NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(12)], null, "EnumText", new object[] {}, null, null, null), 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(6)]) + Environment.NewLine;

            // Other Mismatches
            if (NumSelected(5) > 0 & NumSelected(7) > 0)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.NotValidCombo, 
                    NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(5)], null, "EnumText", new object[] {}, null, null, null),
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(7)]) + Environment.NewLine;
            // The rules run in a fixed order, and each one that fires appends another line. The
            // message can therefore list several conflicts at once, in this order.
            if (NumSelected(5) > 0 & NumSelected(8) > 0)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.NotValidCombo, 
                    NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(5)], null, "EnumText", new object[] {}, null, null, null),
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(8)]) + Environment.NewLine;
            if (NumSelected(5) > 0 & NumSelected(9) > 0)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.NotValidCombo, 
                    NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(5)], null, "EnumText", new object[] {}, null, null, null), 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(9)]) + Environment.NewLine;
            if(NumSelected(5) > 0 & NumSelected(11) > 0)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.NotValidCombo, 
                    NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(5)], null, "EnumText", new object[] {}, null, null, null), 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(11)]) + Environment.NewLine;
            if (NumSelected(5) > 0 & NumSelected(12) > 0)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.NotValidCombo, 
                    NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(5)], null, "EnumText", new object[] {}, null, null, null), 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(12)]) + Environment.NewLine;
            if (NumSelected(7) > 0 & NumSelected(8) > 0)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.NotValidCombo, 
                    NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(7)], null, "EnumText", new object[] {}, null, null, null), 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(8)]) + Environment.NewLine;
            if (NumSelected(7) > 0 & NumSelected(9) > 0)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.NotValidCombo, 
                    NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(7)], null, "EnumText", new object[] {}, null, null, null), 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(9)]) + Environment.NewLine;
            if (NumSelected(7) > 0 & NumSelected(11) > 0)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.NotValidCombo, 
                    NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(7)], null, "EnumText", new object[] {}, null, null, null), 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(11)]) + Environment.NewLine;
            if (NumSelected(7) > 0 & NumSelected(12) > 0)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.NotValidCombo, 
                    NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(7)], null, "EnumText", new object[] {}, null, null, null), 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(12)]) + Environment.NewLine;
            if (NumSelected(8) > 0 & NumSelected(6) > 0)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.NotValidCombo, 
                    NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(8)], null, "EnumText", new object[] {}, null, null, null), 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(6)]) + Environment.NewLine;
            if (NumSelected(9) > 0 & NumSelected(6) > 0)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.NotValidCombo, 
                    NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(9)], null, "EnumText", new object[] {}, null, null, null), 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(6)]) + Environment.NewLine;
            
            // Too many of possible conflicts
            if (NumSelected(6) > 1)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.TooManyInputs, 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(6)]) + Environment.NewLine;
            // A duplicate rule fires when two or more inputs select the same value. For example,
            // inputs 4 and 6 both on enum 15 give NumSelected(15) = 2 and one TooManyInputs line.
            if (NumSelected(15) > 1)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.TooManyInputs, 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(15)]) + Environment.NewLine;
            if (NumSelected(16) > 1)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.TooManyInputs, 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(16)]) + Environment.NewLine;
            if (NumSelected(17) > 1)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.TooManyInputs, 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(17)]) + Environment.NewLine;
            if (NumSelected(8) > 1)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.TooManyInputs, 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(8)]) + Environment.NewLine;
            if (NumSelected(9) > 1)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.TooManyInputs, 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(9)]) + Environment.NewLine;
            if (NumSelected(11) > 1)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.TooManyInputs, 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(11)]) + Environment.NewLine;
            if (NumSelected(12) > 1)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.TooManyInputs, 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(12)]) + Environment.NewLine;
            if (NumSelected(7) > 1)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.TooManyInputs, 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(7)]) + Environment.NewLine;
            if (NumSelected(13) > 1)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.TooManyInputs, 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(13)]) + Environment.NewLine;
            if (NumSelected(14) > 1)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.TooManyInputs, 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(14)]) + Environment.NewLine;
            if (NumSelected(20) > 1)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.TooManyInputs, 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(20)]) + Environment.NewLine;
            if (NumSelected(21) > 1)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.TooManyInputs, 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(21)]) + Environment.NewLine;
            if (NumSelected(22) > 1)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.TooManyInputs, 
                    digin1ComboBox.Items[digin1ComboBox.FindEnum(22)]) + Environment.NewLine;

            // StartStop requires RunStop
            if (NumSelected(5) > 0 & NumSelected(4) <= 0)
                retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.StartStopInput, 
                    NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(5)], null, "EnumText", new object[] {}, null, null, null),
                    NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(4)], null, "EnumText", new object[] {}, null, null, null)) + Environment.NewLine;


            // Warn that Direction Setting should be Bipolar
            var Direction = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 190).InternalValue;
            // Enum values 6, 8, 9, 11 and 12 get a warning only when the cached P190 internal
            // value is 1 or 2. The cp_ParameterValueChangeEvent subscription re-runs this check
            // when P190 changes.
            if(Direction == 1 | Direction == 2)
            {
                // Stays empty without a P190 page, so the warnings then omit the pointer to where
                // P190 is set.
                string Location = "";
                if(PageWithParam190 != null)
                {
                    // Adds a second line to each warning naming the tree item of the page that
                    // edits P190.
                    Location = Environment.NewLine + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.P190SetOnPage, PageWithParam190.TreeItemText);
                }
                // Each matching value appends its own warning, each followed by the same location
                // line.
                if (NumSelected(6) > 0)
                    retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.DirectionModeBiPolar,
                        NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(6)], null, "EnumText", new object[] {}, null, null, null)) + Location + Environment.NewLine;
                if (NumSelected(8) > 0)
                    retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.DirectionModeBiPolar,
                        NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(8)], null, "EnumText", new object[] {}, null, null, null)) + Location + Environment.NewLine;
                if (NumSelected(9) > 0)
                    retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.DirectionModeBiPolar,
                        NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(9)], null, "EnumText", new object[] {}, null, null, null)) + Location + Environment.NewLine;
                if (NumSelected(11) > 0)
                    retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.DirectionModeBiPolar,
                        NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(11)], null, "EnumText", new object[] {}, null, null, null)) + Location + Environment.NewLine;
                if (NumSelected(12) > 0)
                    retVal = retVal + string.Format(My.Resources.PF70_PF70EC_DigitalIn_Page2.DirectionModeBiPolar,
                        NewLateBinding.LateGet(digin1ComboBox.Items[digin1ComboBox.FindEnum(12)], null, "EnumText", new object[] {}, null, null, null)) + Location + Environment.NewLine;
            }

            // Trim the trailing NewLine off the end.
            bool isValid = true;
            // Any text at all makes the page invalid; an empty message keeps isValid true.
            if(retVal.Length > 0)
            {
                isValid = false;
                // Drops the final Environment.NewLine, which is two characters on Windows. For
                // example, "A\r\nB\r\n" becomes "A\r\nB".
                retVal = retVal.Substring(0, retVal.Length - 2);
            }

            ((RADrvAPIForm)Wizard).WizardErrorProvider.SetError(TerminalBlock, retVal);

            // When retVal is empty, the SetError call above passes an empty string, which clears
            // the icon.
            return isValid;

        }

        /// <summary>
        /// Shared by all six input combo boxes through their property setters. It calls
        /// SetType2Error directly, bypassing IsPageLegal's loaded and settingValues checks and the
        /// unit-label refresh.
        /// </summary>
        protected void diginComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The boolean result is discarded; only the error provider text changes.
            SetType2Error();
        }

        #endregion

    }

}
