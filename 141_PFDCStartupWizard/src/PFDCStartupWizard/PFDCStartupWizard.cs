/*
 * Defines the startup wizard form. The DeviceAccess constructor adds the setup pages in a fixed
 * sequence, and the pending-changes page is always added last. The three analog input pages are
 * instances of one page class, each configured before it is added. The nested enums give the
 * integer codes for drive selections. GetCircuitBoardWiringPriorToPage lets a page gather the
 * board wiring changes that earlier pages report, looking back only as far as the previous circuit
 * board page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using ZenmeTro;
using RADrvWizardControls;

namespace PFDCStartupWizard
{
	[SupportedClientVersionAttribute("5.02,-1,-1,2.00")]
	[SupportedProtocols(ProtocolFlags.DPI)]
	[SupportedClientLevels(ClientLevelFlags.All)]
	[WizardType(WizardTypes.Startup)]
	[WizardDescTip("PFDCStartupWizard.Properties.Resources", typeof(PFDCStartupWizard))]
	public partial class PFDCStartupWizard : TreeWizardForm
	{
		/// <summary>
		/// This property and WizardToolTips read their text from the main Resources class on each
		/// access, so the form stores no copy.
		/// </summary>
		public string WizardDescription
		{
			get { return My.Resources.Resources.WizardDescription; }
		}


		public string WizardToolTips
		{
			get { return My.Resources.Resources.WizardToolTips; }
		}

		#region Private Member Variables ****************************
		/// <summary>
		/// Values are explicit and start at 1, so a FeedbackDeviceTypes holding 0 matches no named
		/// member.
		/// </summary>
		public enum FeedbackDeviceTypes : int 
		{ 
            Encoder = 1,
			DCTach = 2,
			Armature = 3
		};

        /// <summary>
		/// Enum for Enable digital input settings.
		/// </summary>
		public enum DigitalInSel : int
		{
			/// <summary>
			/// Members take implicit values from 0 in declaration order (NotUsed = 0, Enable = 1,
			/// Stop_CF = 2). Inserting, removing or reordering a member shifts the value of every
			/// member after it.
			/// </summary>
			NotUsed, Enable, Stop_CF, Start, ForwardReverse, 
			Run, RunForward, RunReverse, RunLevel, RunForwardLevel, RunReverseLevel, 
			Jog, JogForward, JogReverse, 
			AuxFault, ClearFaults, 
			Auto_Manual, SpeedSel1, SpeedSel2, SpeedSel3, PI_Enable, PI_Hold, PI_Reset, PI_Invert, 
			Local, Acc2_Dec2, Accel2, Decel2, MOP_Inc, MOP_Dec, 
			FastStop, Contactor, MOP_Reset, TorqueReduce, FluxRegEnable, ForceMinField, FreezeRamp, 
			UserDefinedA0, UserDefinedA1, UserDefinedA2, UserDefinedA3, UserDefinedA4, UserDefinedA5, UserDefinedA6, UserDefinedA7, 
			DroopEnable, PD_Enable, PID_SetPointSelect, PI_Cent_vs0, PI_Cent_vs1, 
			DiamCalc, DiamReset, DiamCalcDisable, TorqueWindEnable, SpeedMatch, Diam_I_D_Enable, Wind_Unwind, DiamPreset0, DiamPreset1, 
			TaperEnable, SpeedDemandEnable, WinderSide, PI_PD_Enable, Jog_TW_Enable, InvertFlt
		}

		/// <summary>
		/// Enum for Analog And MOP input settings.
		/// </summary>
		public enum AnalogInSelection : int
		{
			/// <summary>
			/// Values are implicit positions from OFF = 0, so TorqueRef is 5 and TBManRef is 7.
			/// </summary>
			OFF, SpeedRefA, SpeedRefB, TrimRamp, TrimSpeed, TorqueRef, TrimTorque, TBManRef, 
			PositiveCurrentLimit, NegativeCurrentLimit, JogReference, AdaptiveReference, 
			UserDefined0, UserDefined1, UserDefined2, UserDefined3, LoadComp,
			PIDOffset0, PICentralV3, PIDFeedback, FieldCurMax, OutputVoltageLevel, SpeedRatio, 
			TensionRed, TensionRef, DiamPreset3
		}

		/// <summary>
		/// Enum for MOP input settings.
		/// </summary>
		public enum MOPSelection : int 
		{ 
			/// <summary>
			/// Names overlap with AnalogInSelection but values do not: TrimSpeed is 3 here and 4
			/// there, so converting between the two enums through the int value picks a different
			/// member.
			/// </summary>
			OFF, SpeedRefA, SpeedRefB, TrimSpeed, TBManRef
		};

		/// <summary>
		/// Enum for AnalogIn Configuration input settings.
		/// </summary>
		public enum AnalogInConfiguration : int 
		{ 
			/// <summary>
			/// Unknown sits between the other two members, which makes Current 2 rather than 1.
			/// </summary>
			Voltage, Unknown, Current 
		};

        /// <summary>
		/// Enum for Encoder Out input settings.
		/// </summary>
		public enum EncoderOutSelections : int 
		{ 
			OFF, TrimSpeed, TrimRamp, SpeedRefA, SpeedRefB
		};
		
		/// <summary>
		/// Enum for the DPI Port input sources.
		/// </summary>
		public enum DPIPortSelection 
		{
			/// <summary>
			/// Values match AnalogInSelection up to TrimTorque (6). This enum has no TBManRef, so
			/// PositiveCurrentLimit is 7 here but 8 there.
			/// </summary>
			OFF, SpeedRefA, SpeedRefB, TrimRamp, TrimSpeed, TorqueRef,
			TrimTorque, PositiveCurrentLimit, NegativeCurrentLimit
		};

		public enum FieldModSelections
		{
			BaseSpeed, FieldWeaken, External
		};

		#endregion

		#region Private Constants ***********************************
		#endregion

		#region Public Member Variables *****************************
		#endregion

		#region Public Constants ************************************
		#endregion

		#region Constructor *****************************************
		/// <summary>
		/// Builds only the controls. It adds no pages and passes no DeviceAccess to the base.
		/// </summary>
		public PFDCStartupWizard()
		{
			// This next call is required by the Win Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// GetCircuitBoardWiringPriorToPage walks the page list by position, so moving an AddPage
		/// call changes which pages it asks for wiring.
		/// </summary>
		public PFDCStartupWizard(DeviceAccess da) : base(da)
		{
			// This next call is required by the Win Form Designer.
			InitializeComponent();

			// Add pages here
			AddPage(new PFDC_Welcome_Page.PFDC_Welcome_Page());
			AddPage(new PFDC_ResetParameters_Page.PFDC_ResetParameters_Page());
			AddPage(new PFDC_MotorData_Page.PFDC_MotorData_Page());
			AddPage(new PFDC_Limits_Page.PFDC_Limits_Page());
			AddPage(new PFDC_SpeedFeedback_Page.PFDC_SpeedFeedback_Page());
			AddPage(new PFDC_RampRates_Page.PFDC_RampRates_Page());
			AddPage(new PFDC_SpeedControl_Page.PFDC_SpeedControl_Page());
			AddPage(new PFDC_DigitalIn_Page.PFDC_DigitalIn_Page());
			AddPage(new PFDC_DigitalOut_Page.PFDC_DigitalOut_Page());

            // The three analog input pages share one class and differ only in input number, jumper
            // text and parameter numbers. Each parameter number advances by five per input (select
            // 70, 75, 80; offset 74, 79, 84), while the tune parameter advances by one (259, 260,
            // 261).
            PFDC_AnalogIn_Page.PFDC_AnalogIn_Page analogIn = new PFDC_AnalogIn_Page.PFDC_AnalogIn_Page();
			analogIn.InputNumber = 1;
			analogIn.SelectParameter = 70;
			analogIn.ConfigParameter = 71;
			analogIn.ScaleParameter = 72;
			analogIn.TuneScaleParameter = 73;
			analogIn.OffsetParameter = 74;
			analogIn.TuneParameter = 259;
			analogIn.JumperText = My.Resources.Resources.S9;
			AddPage(analogIn);


            // The previous page is already added, so reassigning the local does not affect it.
            analogIn = new PFDC_AnalogIn_Page.PFDC_AnalogIn_Page();
			analogIn.InputNumber = 2;
			analogIn.SelectParameter = 75;
			analogIn.ConfigParameter = 76;
			analogIn.ScaleParameter = 77;
			analogIn.TuneScaleParameter = 78;
			analogIn.OffsetParameter = 79;
			analogIn.TuneParameter = 260;
			analogIn.JumperText = My.Resources.Resources.S10;
			AddPage(analogIn);

            analogIn = new PFDC_AnalogIn_Page.PFDC_AnalogIn_Page();
			analogIn.InputNumber = 3;
			analogIn.SelectParameter = 80;
			analogIn.ConfigParameter = 81;
			analogIn.ScaleParameter = 82;
			analogIn.TuneScaleParameter = 83;
			analogIn.OffsetParameter = 84;
			analogIn.TuneParameter = 261;
			analogIn.JumperText = My.Resources.Resources.S11;
			AddPage(analogIn);

			AddPage(new PFDC_AnalogOut_Page.PFDC_AnalogOut_Page());
			AddPage(new PFDC_CurrentRegTune_Page.PFDC_CurrentRegTune_Page());
			AddPage(new PFDC_DirectionTest_Page.PFDC_DirectionTest_Page());
 			AddPage(new PFDC_SpeedRegTune_Page.PFDC_SpeedRegTune_Page());
            AddPage(new PFDC_CircuitBoard_Page.PFDC_CircuitBoard_Page());

            // This last one must always be here!
			AddPage(new PendingChangesPage());
		}

		#endregion

		

		#region Event Handling Methods ******************************
		/// <summary>
		/// Sets focus to cancel button when form loads.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			cancelBtn.Select();
		}
      
		#endregion


        /// <summary>
        /// Each page before the given one adds its entries to one shared dictionary through its
        /// GetCircuitBoardWiring override.
        /// </summary>
        public Dictionary<PFDC_WizardPage.CircuitBoardChanges, string> GetCircuitBoardWiringPriorToPage(PFDC_WizardPage page)
        {
            Dictionary<PFDC_WizardPage.CircuitBoardChanges, string> retVal = new Dictionary<PFDC_WizardPage.CircuitBoardChanges, string>();

            int startIndex = this.Pages.IndexOf(page);
            // IndexOf returns -1 for a page not in the list and 0 for the first page. In both
            // cases no page comes before it, so the result is empty.
            if (startIndex < 1)
            {
                return retVal;
            }

            PFDC_WizardPage current = null;
            // The walk runs backward. For a page at index 5 with a circuit board page at index 2,
            // pages 4 and 3 are asked, and the walk stops on reaching index 2.
            for (int i = startIndex - 1; i >= 0 && !(current is PFDC_CircuitBoard_Page.PFDC_CircuitBoard_Page); i--)
            {
                current = this.Pages[i] as PFDC_WizardPage;
                if (current is PFDC_CircuitBoard_Page.PFDC_CircuitBoard_Page)
                {
                    // The circuit board page's own wiring is left out of the result.
                    break;
                }

                // Entries accumulate across every visited page. Nearer pages are asked first, and
                // each override decides how to handle a key that is already present.
                current.GetCircuitBoardWiring(ref retVal);
            }

            return retVal;
        }
	}
}
