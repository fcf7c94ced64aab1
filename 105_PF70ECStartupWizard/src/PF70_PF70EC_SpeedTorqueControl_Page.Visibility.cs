/*
 * Drives the speed-reference part of the page. The selected item of speedcontrolComboBox, matched
 * by its late-bound EnumValue, decides which panel and which input controls are shown and enabled.
 * ModifyVisible starts from ClearVisible, opens one panel, calls ToggleAnalog or TogglePreset for
 * the chosen analog input or preset speed, and ends by revalidating through IsPageLegal. For
 * analog sources, ToggleAnalog seeds the square-root choice from cached parameter 321, and
 * UpdateGraphicBox colours the picture for the active input and signal type. The remaining
 * handlers write edited values back into the wizard's cached parameters 320, 321 and 194, but only
 * once the page has loaded, and mark the page dirty.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Drawing.Drawing2D;
using ZenmeTro;
using RADrvWizardControls;
namespace PF70ECStartupWizard
{
	public partial class PF70_PF70EC_SpeedTorqueControl_Page : WizardPage
	{
		/// <summary>
		/// Reads the EnumValue property of the selected item by late binding, so any item type that
		/// exposes that property will work. It compares the value with index using Visual Basic
		/// object equality with binary text comparison. Every caller first checks SelectedIndex
		/// &gt;= 0, so an item is selected before the lookup runs.
		/// </summary>
		private bool SpeedControlIs(object index)
		{
			return Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(((ComboBox)speedcontrolComboBox).SelectedItem, null, "EnumValue", new object[0], null, null, null), index, false);
		}
		protected int ReturnParam321()
		{
			// Starts from the cached value so that bits this page does not touch are carried over.
			// Below, only bit 0 (analog input 1) or bit 1 (analog input 2) is changed, driven by
			// the square-root combo, where index 0 turns the bit off.
			int a = (int)((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 321).InternalValue;
			if ( speedcontrolComboBox.SelectedIndex >= 0 ){
                if ( SpeedControlIs(ANALOG1INDEX) ){
                    if ( squarerootComboBox.SelectedIndex == 0 ){
                        // The AND with 254 clears bit 0 and keeps bits 1 to 7, so 5 (101) becomes
                        // 4 (100). Any other combo index ORs in 1, so 4 becomes 5 again.
                        a &= 254;
                    }
                    else {
                        a |= 1;
                    }
                }
                else if ( SpeedControlIs(ANALOG2INDEX) ){
                    if ( squarerootComboBox.SelectedIndex == 0 ){
                        // The AND with 253 clears bit 1, so 7 (111) becomes 5 (101). The else
                        // branch ORs in 2, so 5 becomes 7.
                        a &= 253;
                    }
                    else {
                        a |= 2;
                    }
                }
            }
            // With no selection, or with a source other than the two analog inputs, the cached
            // value is returned exactly as it was read.
            return a;
		}
		protected void speedcontrolComboBox_SelectedIndexChanged(Object sender, System.EventArgs e)
		{
			// Skips the rebuild while the wizard is still loading, so filling or presetting the
			// combo does not lay out the page early.
			if ( ((RADrvAPIForm)Wizard).IsLoaded ){
				ModifyVisible();
			}
		}
        protected void ModifyVisible(){
        	// Hiding everything first means each branch only has to switch on its own controls,
        	// and nothing from the previously selected source stays on screen.
        	ClearVisible();
        	if ( speedcontrolComboBox.SelectedIndex >= 0 ) {
		        // Both analog inputs share analogPanel and picturePanel. Only the caption and the
		        // ToggleAnalog argument differ, and that argument picks the input-1 or input-2
		        // controls inside those panels.
		        if ( SpeedControlIs(ANALOG1INDEX) ) {
		            analogPanel.Visible = true;
                    picturePanel.Visible = true;
                    analogPanel.Enabled = true;
                    picturePanel.Enabled = true;
					analogValueLabel.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.Analog1Value;
                    ToggleAnalog(1);
                }
                else if ( SpeedControlIs(ANALOG2INDEX) ) {
		            analogPanel.Visible = true;
                    picturePanel.Visible = true;
                    analogPanel.Enabled = true;
                    picturePanel.Enabled = true;
					analogValueLabel.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.Analog2Value;
                    ToggleAnalog(2);
				}
                else if ( SpeedControlIs(MOPINDEX) ) {
		            mopPanel.Visible = true;
                    mopPanel.Enabled = true;
				}
                else if ( SpeedControlIs(PRESETSPEED1INDEX) ) {
		            presetPanel.Visible = true;
                    presetPanel.Enabled = true;
                    TogglePreset(1);
                }
                else if (SpeedControlIs(PRESETSPEED2INDEX)) {
		            presetPanel.Visible = true;
                    presetPanel.Enabled = true;
                   	TogglePreset(2);
                }
				else if (SpeedControlIs(PRESETSPEED3INDEX)) {
		            presetPanel.Visible = true;
                    presetPanel.Enabled = true;
                   	TogglePreset(3);
                }
                else if (SpeedControlIs(PRESETSPEED4INDEX)) {
		            presetPanel.Visible = true;
                    presetPanel.Enabled = true;
                   	TogglePreset(4);
                } 
                else if (SpeedControlIs(PRESETSPEED5INDEX)) {
		            presetPanel.Visible = true;
                    presetPanel.Enabled = true;
                  	TogglePreset(5);
                }
				else if (SpeedControlIs(PRESETSPEED6INDEX)) {
		            presetPanel.Visible = true;
                    presetPanel.Enabled = true;
                    TogglePreset(6);
                }
				else if (SpeedControlIs(PRESETSPEED7INDEX)) {
		            presetPanel.Visible = true;
                    presetPanel.Enabled = true;
                    TogglePreset(7);
                }
				else if (SpeedControlIs(DPIPORT1INDEX)) {
		            DPIPort1Panel.Visible = true;
                }
				else if (SpeedControlIs(DPIPORT2INDEX)) {
		            DPIPort2Panel.Visible = true;
                }
				else if (SpeedControlIs(DPIPORT3INDEX)) {
		            DPIPort3Panel.Visible = true;
                }
				else if (SpeedControlIs(DPIPORT5INDEX)) {
		            DPIPort5Panel.Visible = true;
                }
				else if (SpeedControlIs(ENCODERINDEX)) {
		            EncoderPanel.Visible = true;
                }
				else if (SpeedControlIs(HIGHRESREFINDEX)) {
		            HighResRefPanel.Visible = true;
                }
            }
            // Revalidates after every rebuild, including when nothing is selected and all panels
            // stay hidden.
            IsPageLegal();
        }
		/// <summary>
		/// Returns the page to a state where every source-specific panel is hidden and every
		/// editable field is disabled. Labels are only hidden, since they take no input.
		/// ModifyVisible relies on this reset before it turns anything on, and TogglePreset and
		/// ToggleAnalog only ever switch controls on.
		/// </summary>
		public void ClearVisible()
		{		
			presetspeed1Label.Visible = false;
			((Control)presetspeed1TextBox).Visible = false;
			((Control)presetspeed1TextBox).Enabled = false;

			presetspeed2Label.Visible = false;
			((Control)presetspeed2TextBox).Visible = false;
			((Control)presetspeed2TextBox).Enabled = false;

			presetspeed3Label.Visible = false;
			((Control)presetspeed3TextBox).Visible = false;
			((Control)presetspeed3TextBox).Enabled = false;

			presetspeed4Label.Visible = false;
			((Control)presetspeed4TextBox).Visible = false;
			((Control)presetspeed4TextBox).Enabled = false;

			presetspeed5Label.Visible = false;
			((Control)presetspeed5TextBox).Visible = false;
			((Control)presetspeed5TextBox).Enabled = false;

			presetspeed6Label.Visible = false;
			((Control)presetspeed6TextBox).Visible = false;
			((Control)presetspeed6TextBox).Enabled = false;

			presetspeed7Label.Visible = false;
			((Control)presetspeed7TextBox).Visible = false;
			((Control)presetspeed7TextBox).Enabled = false;

			presetspeedLabel2.Visible = false;
			
			((Control)loss1ComboBox).Enabled = false;
			((Control)loss1ComboBox).Visible = false;
			
			((Control)loss2ComboBox).Enabled = false;
			((Control)loss2ComboBox).Visible = false;
			
			lossLabel.Visible = false;
			
			signaltype1ComboBox.Visible = false;
			signaltype2ComboBox.Visible = false;
			
			// The square-root combo and its label serve both analog inputs, so they are hidden
			// here and shown again by ToggleAnalog for either input.
			squarerootComboBox.Visible = false;
			squarerootComboBox.Enabled = false;
			squarerootLabel.Visible = false;
			
			((Control)analogln1hiTextBox).Visible = false;
			((Control)analogln1hiTextBox).Enabled = false;

			((Control)analogln1loTextBox).Visible = false;
			((Control)analogln1loTextBox).Enabled = false;
			
			((Control)analogln2hiTextBox).Visible = false;
			((Control)analogln2hiTextBox).Enabled = false;
			
			((Control)analogln2loTextBox).Visible = false;
			((Control)analogln2loTextBox).Enabled = false;

			speedrefahiLabel2.Visible = false;
			((Control)speedrefahiTextBox).Visible = false;
			((Control)speedrefahiTextBox).Enabled = false;

			speedrefaloLabel2.Visible = false;
			((Control)speedrefaloTextBox).Visible = false;
			((Control)speedrefaloTextBox).Enabled = false;


			analoglnhiLabel2.Visible = false;

			analoglnloLabel2.Visible = false;
			
			presetPanel.Visible = false;
			analogPanel.Visible = false;
			mopPanel.Visible = false;
			picturePanel.Visible = false;
			
			presetPanel.Enabled = false;
			analogPanel.Enabled = false;
			mopPanel.Enabled = false;
			picturePanel.Enabled = false;
			// These six panels get no Enabled reset, matching ModifyVisible, which never enables
			// them.
			DPIPort1Panel.Visible = false;
            DPIPort2Panel.Visible = false;
         	DPIPort3Panel.Visible = false;
            DPIPort5Panel.Visible = false;
            EncoderPanel.Visible = false;
            HighResRefPanel.Visible = false;
        }
		/// <summary>
		/// Shows the controls of one analog input. A value of 1 shows the input-1 high/low text
		/// boxes, loss combo and signal-type combo; 2 shows the input-2 ones. The speed-reference
		/// high/low fields and the square-root combo are shared by both. Any other value shows
		/// nothing and only refreshes the picture. The method is virtual, so a derived page can
		/// replace it.
		/// </summary>
		protected virtual void ToggleAnalog(int toggle)
		{
			int a = (int)((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 321).InternalValue;
			// b is the binary text produced from parameter 321. Position 15 (input 1) or 14 (input
			// 2) is read from it, so the string needs at least 16 characters for those Substring
			// calls to succeed.
			string b = IntToBinaryString(a);
			if ( toggle == 1 ) {
				signaltype1ComboBox.Visible = true;
			
				squarerootComboBox.Visible = true;
				squarerootComboBox.Enabled = true;
				squarerootLabel.Visible = true;
			
				analoglnhiLabel2.Visible = true;
				((Control)analogln1hiTextBox).Visible = true;
				((Control)analogln1hiTextBox).Enabled = true;
			
				analoglnloLabel2.Visible = true;
				((Control)analogln1loTextBox).Visible = true;
				((Control)analogln1loTextBox).Enabled = true;

				speedrefahiLabel2.Visible = true;
				((Control)speedrefahiTextBox).Visible = true;
				((Control)speedrefahiTextBox).Enabled = true;

				speedrefaloLabel2.Visible = true;
				((Control)speedrefaloTextBox).Visible = true;
				((Control)speedrefaloTextBox).Enabled = true;
			
				((Control)loss1ComboBox).Enabled = true;
				((Control)loss1ComboBox).Visible = true;
				lossLabel.Visible = true;
				// The single digit is parsed with Conversions.ToInteger and used directly as the
				// combo index, so '0' selects item 0 and '1' selects item 1. Taking it from the
				// stored value rather than from the previous selection lets each input show its
				// own square-root state when the source changes.
				squarerootComboBox.SelectedIndex = Conversions.ToInteger(b.Substring(15, 1));
				((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(lossLabel, "[P324 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 324).pi.strName + "]");
				((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(lnhiLabel, "[P322 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 322).pi.strName + "]");
				((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(lnloLabel, "[P323 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 323).pi.strName + "]");
				// The tooltips set above label the fields as "[P324 - name]", "[P322 - name]" and
				// "[P323 - name]", taking the name from the cached parameter. Signal-type index 0
				// gives the volts captions; any other index gives the amps captions.
				if ( signaltype1ComboBox.SelectedIndex == 0 ) {
					analoglnhiLabel2.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.VoltsEquals;
					analoglnloLabel2.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.VoltsEquals;
				}
				else {
					analoglnhiLabel2.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.AmpsEquals;
					analoglnloLabel2.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.AmpsEquals;
				}
			}
			else if ( toggle == 2) {
				signaltype2ComboBox.Visible = true;
			
				squarerootComboBox.Visible = true;
				squarerootComboBox.Enabled = true;
				squarerootLabel.Visible = true;
			
				analoglnhiLabel2.Visible = true;
				((Control)analogln2hiTextBox).Visible = true;
				((Control)analogln2hiTextBox).Enabled = true;
			
				analoglnloLabel2.Visible = true;
				((Control)analogln2loTextBox).Visible = true;
				((Control)analogln2loTextBox).Enabled = true;

				speedrefahiLabel2.Visible = true;
				((Control)speedrefahiTextBox).Visible = true;
				((Control)speedrefahiTextBox).Enabled = true;

				speedrefaloLabel2.Visible = true;
				((Control)speedrefaloTextBox).Visible = true;
				((Control)speedrefaloTextBox).Enabled = true;
			
				((Control)loss2ComboBox).Visible = true;
				((Control)loss2ComboBox).Enabled = true;
				lossLabel.Visible = true;
				// Same steps for input 2: it uses position 14 of the binary string, parameters
				// 327, 325 and 326 in the tooltips, and the input-2 resource strings.
				squarerootComboBox.SelectedIndex = Conversions.ToInteger(b.Substring(14, 1));
				((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(lossLabel, "[P327 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 327).pi.strName + "]");
				((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(lnhiLabel, "[P325 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 325).pi.strName + "]");
				((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(lnloLabel, "[P326 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 326).pi.strName + "]");

				if ( signaltype2ComboBox.SelectedIndex == 0 ) {
					analoglnhiLabel2.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.VoltsEquals2;
					analoglnloLabel2.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.VoltsEquals2;
				}
				else {
					analoglnhiLabel2.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.AmpsEquals2;
					analoglnloLabel2.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.AmpsEquals2;
				}
			}
			// Runs for every toggle value, so the picture always follows the current source and
			// signal type.
			UpdateGraphicBox();
		}
		/// <summary>
		/// Shows the label and text box of one preset speed, numbered 1 to 7, plus the shared
		/// presetspeedLabel2. Any other value changes nothing.
		/// </summary>
		public void TogglePreset(int toggle)
		{
			if ( toggle == 1 ) {
				presetspeed1Label.Visible = true;
				presetspeedLabel2.Visible = true;
				((Control)presetspeed1TextBox).Visible = true;
				((Control)presetspeed1TextBox).Enabled = true;
			}
			else if ( toggle == 2 ) {
				presetspeed2Label.Visible = true;
				presetspeedLabel2.Visible = true;
				((Control)presetspeed2TextBox).Visible = true;
				((Control)presetspeed2TextBox).Enabled = true;
			}
			else if ( toggle == 3 ) {
				presetspeed3Label.Visible = true;
				presetspeedLabel2.Visible = true;
				((Control)presetspeed3TextBox).Visible = true;
				((Control)presetspeed3TextBox).Enabled = true;
			}
			else if ( toggle == 4 ) {
				presetspeed4Label.Visible = true;
				presetspeedLabel2.Visible = true;
				((Control)presetspeed4TextBox).Visible = true;
				((Control)presetspeed4TextBox).Enabled = true;
			} 
            else if ( toggle == 5 ) {
				presetspeed5Label.Visible = true;
				presetspeedLabel2.Visible = true;
				((Control)presetspeed5TextBox).Visible = true;
				((Control)presetspeed5TextBox).Enabled = true;		
            } 
            else if ( toggle == 6 ) {
				presetspeed6Label.Visible = true;
				presetspeedLabel2.Visible = true;
				((Control)presetspeed6TextBox).Visible = true;
				((Control)presetspeed6TextBox).Enabled = true;				
            }
            else if ( toggle == 7 ) {
				presetspeed7Label.Visible = true;
				presetspeedLabel2.Visible = true;
				((Control)presetspeed7TextBox).Visible = true;
				((Control)presetspeed7TextBox).Enabled = true;				
            }
		}
		/// <summary>
		/// Reads whichever signal-type combo belongs to the selected analog input, so it works for
		/// both signaltype1ComboBox and signaltype2ComboBox.
		/// </summary>
		protected void signaltypeComboBox_SelectedIndexChanged(Object sender, System.EventArgs e)
		{
			// The picture is refreshed even during loading. The write of parameter 320 through
			// ReturnParam320 waits for WizardPageLoaded, so filling the page does not mark it
			// dirty.
			UpdateGraphicBox();
			if ( WizardPageLoaded ) {
				Dirty = true;
				((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 320).SetInternalValue(ReturnParam320());
			}
			// Applies the same caption rule as ToggleAnalog, index 0 meaning volts and anything
			// else amps, so the captions follow a change of signal type without a full rebuild.
			if ( speedcontrolComboBox.SelectedIndex >= 0 ) {
	            if ( SpeedControlIs(ANALOG1INDEX) ) {
					if ( signaltype1ComboBox.SelectedIndex == 0 ) {
						analoglnhiLabel2.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.VoltsEquals;
						analoglnloLabel2.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.VoltsEquals;
					}
					else {
						analoglnhiLabel2.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.AmpsEquals;
						analoglnloLabel2.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.AmpsEquals;
					}
	            }
				else if ( SpeedControlIs(ANALOG2INDEX) ) {
					if ( signaltype2ComboBox.SelectedIndex == 0 ) {
						analoglnhiLabel2.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.VoltsEquals2;
						analoglnloLabel2.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.VoltsEquals2;
					}
					else {
						analoglnhiLabel2.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.AmpsEquals2;
						analoglnloLabel2.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.AmpsEquals2;
					}
	            }
            }
			IsPageLegal();
		}
		
		/// <summary>
		/// Colours the picture. For the selected analog input, either its volts items (number1/2
		/// for input 1, number5/6 for input 2) or its current items (number3/4 or number7/8) get
		/// ACTIVECOLOR, depending on signal type. Every item of the other input gets INACTIVECOLOR.
		/// For other sources, or with no selection, nothing is recoloured.
		/// </summary>
		protected void UpdateGraphicBox()
		{
			if ( speedcontrolComboBox.SelectedIndex >= 0 ) {
		        if ( SpeedControlIs(ANALOG1INDEX) ) {
					analog2textvoltsminus.ForeColor = INACTIVECOLOR;
					analog2textvoltsplus.ForeColor = INACTIVECOLOR;
					analog2textcurrentminus.ForeColor = INACTIVECOLOR;
					analog2textcurrentplus.ForeColor = INACTIVECOLOR;
				
					number5text.ForeColor = INACTIVECOLOR;
			        number5bar.BackColor =  INACTIVECOLOR;
			
			        number6text.ForeColor = INACTIVECOLOR;
											number6bar.BackColor =  INACTIVECOLOR;
			
											number7text.ForeColor = INACTIVECOLOR;
											number7bar.BackColor =  INACTIVECOLOR;
			
											number8text.ForeColor = INACTIVECOLOR;
											number8bar.BackColor =  INACTIVECOLOR;
					// Index 0 activates the volts text and bars and dims the current ones; any
					// other index does the reverse. Exactly one pair is therefore active.
					if ( signaltype1ComboBox.SelectedIndex == 0 ) {
						analog1textvoltsminus.ForeColor = ACTIVECOLOR;
						analog1textvoltsplus.ForeColor = ACTIVECOLOR;
						number1text.ForeColor = ACTIVECOLOR;
			        	number1bar.BackColor =  ACTIVECOLOR;
			
			        	number2text.ForeColor = ACTIVECOLOR;
						             	number2bar.BackColor =  ACTIVECOLOR;
						analog1textcurrentminus.ForeColor = INACTIVECOLOR;
						analog1textcurrentplus.ForeColor = INACTIVECOLOR;
					
						number3text.ForeColor = INACTIVECOLOR; 
				        number3bar.BackColor =  INACTIVECOLOR;
				
				        number4text.ForeColor = INACTIVECOLOR;
				        number4bar.BackColor =  INACTIVECOLOR;
					}
					else {
						analog1textcurrentminus.ForeColor = ACTIVECOLOR;
						analog1textcurrentplus.ForeColor = ACTIVECOLOR;
						number3text.ForeColor = ACTIVECOLOR;
			        	number3bar.BackColor =  ACTIVECOLOR;
			
			        	number4text.ForeColor = ACTIVECOLOR;
			        	number4bar.BackColor =  ACTIVECOLOR;
						analog1textvoltsminus.ForeColor = INACTIVECOLOR;
						analog1textvoltsplus.ForeColor = INACTIVECOLOR;
					
						number1text.ForeColor  = INACTIVECOLOR;
				        number1bar.BackColor =  INACTIVECOLOR;
				
				        number2text.ForeColor = INACTIVECOLOR;
				        number2bar.BackColor = INACTIVECOLOR;
					}
	            }
		        else if ( SpeedControlIs(ANALOG2INDEX) ) {
					analog1textvoltsminus.ForeColor = INACTIVECOLOR;
					analog1textvoltsplus.ForeColor = INACTIVECOLOR;
					analog1textcurrentminus.ForeColor = INACTIVECOLOR;
					analog1textcurrentplus.ForeColor = INACTIVECOLOR;
				
					number1text.ForeColor = INACTIVECOLOR;
			        number1bar.BackColor =  INACTIVECOLOR;
			
			        number2text.ForeColor = INACTIVECOLOR;
											number2bar.BackColor =  INACTIVECOLOR;
			
											number3text.ForeColor = INACTIVECOLOR;
											number3bar.BackColor =  INACTIVECOLOR;
			
											number4text.ForeColor = INACTIVECOLOR;
											number4bar.BackColor =  INACTIVECOLOR;
					// Mirror of the input-1 branch: signal-type index 0 activates items 5 and 6,
					// and any other index activates items 7 and 8.
					if ( signaltype2ComboBox.SelectedIndex == 0 ) {
						analog2textvoltsminus.ForeColor = ACTIVECOLOR;
						analog2textvoltsplus.ForeColor = ACTIVECOLOR;
						number5text.ForeColor = ACTIVECOLOR;
			        	number5bar.BackColor =  ACTIVECOLOR;
			
			        	number6text.ForeColor = ACTIVECOLOR;
						            number6bar.BackColor =  ACTIVECOLOR;
						analog2textcurrentminus.ForeColor = INACTIVECOLOR;
						analog2textcurrentplus.ForeColor = INACTIVECOLOR;
					
						number7text.ForeColor = INACTIVECOLOR; 
				        number7bar.BackColor =  INACTIVECOLOR;
				
				        number8text.ForeColor = INACTIVECOLOR;
				        number8bar.BackColor =  INACTIVECOLOR;
					}
					else {
						analog2textcurrentminus.ForeColor = ACTIVECOLOR;
						analog2textcurrentplus.ForeColor = ACTIVECOLOR;
						number7text.ForeColor = ACTIVECOLOR;
			        	number7bar.BackColor =  ACTIVECOLOR;
			
			        	number8text.ForeColor = ACTIVECOLOR;
			        	number8bar.BackColor =  ACTIVECOLOR;
						analog2textvoltsminus.ForeColor = INACTIVECOLOR;
						analog2textvoltsplus.ForeColor = INACTIVECOLOR;
					
						number5text.ForeColor  = INACTIVECOLOR;
				        number5bar.BackColor =  INACTIVECOLOR;
				
				        number6text.ForeColor = INACTIVECOLOR;
				        number6bar.BackColor = INACTIVECOLOR;
					}
	            }
			}
		}
		/// <summary>
		/// Writes parameter 194 from ReturnParam194 and marks the page dirty, but only after the
		/// page has loaded. It revalidates in either case.
		/// </summary>
		protected void savepowerdownComboBox_SelectedIndexChanged(Object sender, System.EventArgs e)
		{
			if ( WizardPageLoaded ) {
				Dirty = true;
				((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 194).SetInternalValue(ReturnParam194());
			}
			IsPageLegal();
		}
		/// <summary>
		/// Merges the new square-root choice into cached parameter 321 through ReturnParam321,
		/// which changes only the bit of the selected analog input. While the page is still
		/// loading, it only revalidates.
		/// </summary>
		protected void squarerootComboBox_SelectedIndexChanged(Object sender, System.EventArgs e)
		{
			if ( WizardPageLoaded ) {
				Dirty = true;
				((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 321).SetInternalValue(ReturnParam321());
			}
			IsPageLegal();
		}	
	}
	
}
