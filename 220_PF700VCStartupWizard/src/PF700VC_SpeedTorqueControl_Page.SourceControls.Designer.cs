using System.Windows.Forms;

namespace PF700VCStartupWizard
{
	partial class PF700VC_SpeedTorqueControl_Page
	{
		protected virtual Label moprateLabel2 { get { return _moprateLabel2; } set { _moprateLabel2 = value; } }
		protected virtual Label lnhiLabel { get { return _lnhiLabel; } set { _lnhiLabel = value; } }
		protected virtual Label lnloLabel { get { return _lnloLabel; } set { _lnloLabel = value; } }
		protected virtual Panel picturePanel { get { return _picturePanel; } set { _picturePanel = value; } }
		protected virtual Label signaltypeLabel { get { return _signaltypeLabel; } set { _signaltypeLabel = value; } }
		protected virtual Panel scalingPanel { get { return _scalingPanel; } set { _scalingPanel = value; } }
		protected virtual Panel DPIPort1Panel { get { return _DPIPort1Panel; } set { _DPIPort1Panel = value; } }
		protected virtual Label infoLabel { get { return _infoLabel; } set { _infoLabel = value; } }
		protected virtual Panel DPIPort3Panel { get { return _DPIPort3Panel; } set { _DPIPort3Panel = value; } }
		protected virtual Label DPIPort3Label { get { return _DPIPort3Label; } set { _DPIPort3Label = value; } }
		protected virtual Panel DPIPort2Panel { get { return _DPIPort2Panel; } set { _DPIPort2Panel = value; } }
		protected virtual Label DPIPort2Label { get { return _DPIPort2Label; } set { _DPIPort2Label = value; } }
		protected virtual Panel DPIPort5Panel { get { return _DPIPort5Panel; } set { _DPIPort5Panel = value; } }
		protected virtual Label DPIPort5Label { get { return _DPIPort5Label; } set { _DPIPort5Label = value; } }
		protected virtual Panel EncoderPanel { get { return _EncoderPanel; } set { _EncoderPanel = value; } }
		protected virtual Label EncoderLabel { get { return _EncoderLabel; } set { _EncoderLabel = value; } }
		protected virtual Panel HighResRefPanel { get { return _HighResRefPanel; } set { _HighResRefPanel = value; } }
		protected virtual Label HighResRefLabel { get { return _HighResRefLabel; } set { _HighResRefLabel = value; } }
		protected virtual Label Label2 { get { return _Label2; } set { _Label2 = value; } }
		protected virtual Label HighResRefLabel2 { get { return _HighResRefLabel2; } set { _HighResRefLabel2 = value; } }
		protected virtual Label DPIPort5Label2 { get { return _DPIPort5Label2; } set { _DPIPort5Label2 = value; } }
		protected virtual Label DPIPort2Label2 { get { return _DPIPort2Label2; } set { _DPIPort2Label2 = value; } }
		protected virtual PictureBox DPIPort1Picture { get { return _DPIPort1Picture; } set { _DPIPort1Picture = value; } }
		protected virtual PictureBox DPIPort2Box { get { return _DPIPort2Box; } set { _DPIPort2Box = value; } }
		protected virtual PictureBox PictureBox3 { get { return _PictureBox3; } set { _PictureBox3 = value; } }
		protected virtual PictureBox DPIPort5Picture { get { return _DPIPort5Picture; } set { _DPIPort5Picture = value; } }
		protected virtual PictureBox EncoderPicture { get { return _EncoderPicture; } set { _EncoderPicture = value; } }
		protected virtual Label motorfeedbackLabel { get { return _motorfeedbackLabel; } set { _motorfeedbackLabel = value; } }
		protected virtual Label encoderPPRLabel { get { return _encoderPPRLabel; } set { _encoderPPRLabel = value; } }
		protected virtual RADrvWizardControls.ParameterTextBox encoderpprTextBox { get { return _encoderpprTextBox; } set { _encoderpprTextBox = value; } }
		protected virtual RADrvWizardControls.ParameterComboBox motorfeedbackComboBox { get { return _motorfeedbackComboBox; } set { _motorfeedbackComboBox = value; } }
		protected virtual PictureBox PictureBox2 { get { return _PictureBox2; } set { _PictureBox2 = value; } }
		protected virtual Label encoderPPRLabel2 { get { return _encoderPPRLabel2; } set { _encoderPPRLabel2 = value; } }
		internal virtual Label AnalogValue { get { return _AnalogValue; } set { _AnalogValue = value; } }
		protected virtual PictureBox number7_8bar { get { return _number7_8bar; } set { _number7_8bar = value; } }
		protected virtual PictureBox number3_4bar { get { return _number3_4bar; } set { _number3_4bar = value; } }
		internal virtual Label analogValueLabel { get { return _analogValueLabel; } set { _analogValueLabel = value; } }
	}
}
