/*
 * Runs a setup wizard form for a drive reached through a DeviceAccess object, and a motor record
 * that pushes its fields into drive parameters. The constructor opens the motor database and
 * rejects motor type 1. It then records whether the drive is online, saves parameter 9 and writes
 * 777 to it, sets parameter 1035, and builds the pages. Pages and MotorObject write to the drive
 * through the form's public helpers. These turn decimal text into scaled integers, split 32-bit
 * values across two consecutive parameters, and change single hex digits of a 16-bit parameter by
 * reading it back first. Closing the form undoes the startup writes and can save the parameters
 * and restart the drive.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Kinetix3_Setup_Wizard.Reset_Factory_Setting_Page;
using Kinetix3_Setup_Wizard.Operation_Mode_Page;
using Kinetix3_Setup_Wizard.Operating_Param_Page;
using Kinetix3_Setup_Wizard.Operating_PresetParam_Page;
using Kinetix3_Setup_Wizard.Motor_Ident_Page;
using Kinetix3_Setup_Wizard.Auto_Tuning_Page;
using RADrvWizardControls;

using ZenmeTro;

namespace Kinetix3_Setup_Wizard
{
	[
	SupportedClientVersion("5.02,-1,-1,1.00"),
	SupportedProtocols(ProtocolFlags.All),
	SupportedClientLevels(ClientLevelFlags.All),
	WizardType(WizardTypes.Startup),
	WizardDescTip("Kinetix3_Setup_Wizard.Properties.Resources", typeof(K3StartupWizard))
	]
	public class K3StartupWizard : TreeWizardForm
	{
		#region private data
		/// <summary>
		/// Parameter 9 as read at startup, so the closing handler can write it back after the
		/// constructor replaced it with 777.
		/// </summary>
		private int					 m_passwordValue;
		private DeviceAccess		 m_deviceAccess;
		private K3MotorDatabase		 m_motorDataBase;
		private K3ScaleUnitManager	 m_scaleUnitManager;
		/// <summary>
		/// Filled once by IsDeviceOnline in the constructor; the closing handler offers a drive
		/// restart only when it is true.
		/// </summary>
		private bool				 m_isOnline;

		private ResetFactorySettingPage m_resetFactoryPage;
		private OperationModePage		m_operatModePage;
		private OperatingParamPage		m_operatingParamPage;
		private	OperatingPresetParamPage m_opPresetParamPage;
		private MotorIdentPage			m_motorIdentPage;
		private AutoTuningPage			m_autoTuningPage;

		private System.ComponentModel.IContainer components = null;
		#endregion

		#region public attributes
		public DeviceAccess DeviceAccess
		{
			get
			{
				return m_deviceAccess;
			}
		}

		public K3MotorDatabase MotorDataBase
		{
			get
			{
				return m_motorDataBase;
			}
		}

		public K3ScaleUnitManager ScaleUnitManager
		{
			get
			{
				return m_scaleUnitManager;
			}
		}

		public bool IsOnline
		{
			get
			{
				return m_isOnline;
			}
		}

		public OperationModePage OperatModePage
		{
			get
			{
				return m_operatModePage;
			}
		}

		public OperatingParamPage OperatingParamPage
		{
			get
			{
				return m_operatingParamPage;
			}
		}

		public OperatingPresetParamPage OpPresetParamePage
		{
			get
			{
				return m_opPresetParamPage;
			}
		}
		#endregion

		public K3StartupWizard()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Both early exits return before SetPasswordJogFlag and InitializeComponent. In those
		/// cases the drive parameters are untouched, and the closing handler that would restore
		/// them is never attached.
		/// </summary>
		public K3StartupWizard(DeviceAccess da): base(da)
		{
			string strMessage = "";
			m_motorDataBase = new K3MotorDatabase();
			if (!m_motorDataBase.OpenDatabase(ref strMessage))
			{
				MessageBox.Show(strMessage,My.Resources.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.Close();
				return;
			}

			m_deviceAccess = da;
			// The scale-unit manager gets the whole form rather than only the device object, and
			// its MotorType is read right away to reject motor type 1.
			m_scaleUnitManager = new K3ScaleUnitManager(this);

			//不支持直线电机自动配置
			if (m_scaleUnitManager.MotorType == 1)
			{
				MessageBox.Show(My.Resources.Resources.NoSupportLinear,My.Resources.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.Close();
				return;
			}

			// The online flag is read once here and is not refreshed later, so the offer to
			// restart on close depends on the state at startup.
			m_deviceAccess.IsDeviceOnline(out m_isOnline);
			SetPasswordJogFlag();
		
			InitializeComponent();
			Text = My.Resources.Resources.WizardDescription;
			//将使用向导的各个页面添加该向导的页面栈
			AddWizardPages();
		}

		//存储原有密码口令；设置密码口令；设置点动运行标志；
		//不需要校验输入权限
		private void SetPasswordJogFlag()
		{
			//保存原有密码口令
			this.DeviceAccessObj.GetParameterValue(0, 9, out m_passwordValue);

			//设置密码口令
			this.DeviceAccessObj.SetParameterValue(0, 9, 777);

			//设置点动运行标志
			this.DeviceAccessObj.SetParameterValue(0, 1035, 1);
		}

		/// <summary>
		/// 向K3通用配置向导增加向导页面
		/// </summary>
		private void AddWizardPages()
		{
			m_resetFactoryPage = new ResetFactorySettingPage();
			m_operatModePage = new OperationModePage(this);
			m_operatingParamPage = new OperatingParamPage();
			m_opPresetParamPage = new OperatingPresetParamPage();
 			m_motorIdentPage = new MotorIdentPage();
 			m_autoTuningPage = new AutoTuningPage();
			// Only these five pages are added, in this order; the preset-parameter page is built
			// above but is not passed to AddPage.
			AddPage(m_resetFactoryPage);
			AddPage(m_operatModePage);
			AddPage(m_operatingParamPage);
			AddPage(m_motorIdentPage);
 			AddPage(m_autoTuningPage);
		}

		/// <summary>
		/// Writes 1 to parameter 1031, then polls it once a second until it reads something other
		/// than 1. It gives up after about six seconds, having read the parameter five times, and
		/// returns false. A failed initial write returns false at once.
		/// </summary>
		private bool K3SaveParameters()
		{
			//保存参数到驱动器
			if (deviceAccessObj.SetParameterValue(0, 1031, 1) != 0)
			{
				return false;
			}

			int paramValue = 0, timesCount = 0;
			do
			{
				System.Threading.Thread.Sleep(1000);
				// The check comes before the read, so the sixth pass returns false before reading:
				// five reads fit in the window.
				if (5 == timesCount++)
				{
					return false;
				}

				deviceAccessObj.GetParameterValue(0, 1031, out paramValue);
			}while(1 == paramValue);
			return true; 
		}

		//用户使用上位机设置完驱动器参数后，如果使驱动器重新读取参数，需要重启驱动器
		public  void ResetK3Drive()
		{
			//若参数保存失败, 则不重启驱动器
			if (!K3SaveParameters())
			{
				return;
			}

			// Single-byte payload for SendGeneric; length is passed by reference together with the
			// buffer.
			byte[] sendData = new byte[1] {3};
			int length = 1;

			//发送驱动器重启命令数据
			int resetFlag = deviceAccessObj.SendGeneric(0, 99,
														19, 
														0, 
														3, ref sendData, ref length);
			//若发送失败并非重启驱动器
			if (-1 == resetFlag)
			{
				// Only a return of -1 counts as accepted: the call then blocks the UI thread for
				// six seconds. Any other value falls through to the error message.
				System.Threading.Thread.Sleep(6000);
				return;
			}
			//发送命令数据失败
			MessageBox.Show(My.Resources.Resources.ResetDriveFailed, My.Resources.Resources.MessageBoxTitle, 
							MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		
		private void finishButton_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Clears bit index-1 of data, counting index from 1, so valid indexes are 1 to 8. For
		/// example, index 1 gives mask 1, index 2 gives 2&lt;&lt;0 = 2 and index 3 gives 2&lt;&lt;1
		/// = 4.
		/// </summary>
		private void ClearByteBit(ref byte data, int index)
		{
			if (index > 8 || index < 1)
			{
				throw (new System.ArgumentOutOfRangeException());
			}

			int temp = (index < 2 ? index : (2 << ((index - 1) - 1)));
			data = (byte)(data & (~temp));
		}

		//K3参数为16位有符号整数
		public bool WriteSingleParaValue(int value, int paramNum)
		{
			// Any nonzero status from SetParameterValue is treated as failure; only 0 counts as
			// success.
			if (DeviceAccessObj.SetParameterValue(0, paramNum, value) != 0)
			{
				return false;
			}
			return true;
		}

		private void ConvertBytesToInt(ref int intValue, byte lowByte, byte HighByte)
		{
			// The byte passed as lowByte ends up in the upper eight bits. For example, 0x41 and
			// 0x42 give 0x4142.
			intValue = (lowByte << 8) + HighByte;			
		}

		/// <summary>
		/// Packs an ASCII string two characters per parameter, the first character in the high
		/// byte, over adrCount consecutive addresses. For "ABC" from address 100 with a count of 3:
		/// 100 gets 0x4142, 101 gets 0x4300 and 102 gets 0. It stops at the first failed write and
		/// returns false.
		/// </summary>
		public bool ProcessWriteStrParam(string str, int beginAdr, int adrCount)
		{
			byte[] bytesArray = System.Text.Encoding.ASCII.GetBytes(str);
			// Number of parameters the string fills, rounding an odd byte count up. Three bytes
			// give 1 + 1 = 2.
			int needCount =((bytesArray.Length / 2) + (bytesArray.Length % 2));

			int writeValue;
			for (int i = 0; i < adrCount; i++)
			{
				//没有收到足够字节，此地址剩余参数值为0
				writeValue = 0;
				if (needCount > i)
				{
					if ((i * 2 + 1) < bytesArray.Length)
					{
						ConvertBytesToInt(ref writeValue, bytesArray[i * 2], bytesArray[i * 2 + 1]);
					}
					else
					{
						ConvertBytesToInt(ref writeValue, bytesArray[i * 2], 0);
					}
				}
				else
				{
					WriteSingleParaValue(0, beginAdr + i);
				}
				
				//发送写参数命令
				if (!WriteSingleParaValue(writeValue, beginAdr + i))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Extracts digitsCnt hex digits starting at digit beginDigit, counted from the least
		/// significant, out of the low 16 bits. For 0x1234, digit 1 and count 1: the left shift by
		/// 8 gives 0x3400 after the ushort cut, and the right shift by 12 gives 3.
		/// </summary>
		public void GetDigits(int value, out int digitsValue, int beginDigit, int digitsCnt)
		{
 			ushort temp = (ushort)value;
			temp = (ushort)(temp << ((4 - (beginDigit + digitsCnt)) * 4));
			temp = (ushort)(temp >> ((4 - digitsCnt) * 4));
			digitsValue = (int)temp;
		}

		/// <summary>
		/// Replaces count hex digits of a 16-bit value starting at beginDigit, stores the result
		/// back into value, and writes it to paramAdr. For 0x1234, digit 1, count 1 and a new digit
		/// 7: clearing bits 4 to 7 gives 0x1204, and adding 7&lt;&lt;4 gives 0x1274.
		/// </summary>
		public bool SetDigits(ref int value, int digitsValue, int paramAdr, int beginDigit, int count)
		{
			byte[] newValue = BitConverter.GetBytes(value);
			// Walks the 16 low bits; i/8 picks the byte in BitConverter's byte order, and the
			// 1-based index passed on is the bit's position within that byte.
			for (int i = 0; i < 16; i++)
			{
				if (i >= beginDigit * 4 && i < (beginDigit + count) * 4)
				{
					if (i < 8)
					{
						ClearByteBit(ref newValue[i/8], (i + 1));
					}
					else
					{
						ClearByteBit(ref newValue[i/8], (i - 8 + 1));
					}
				}
			}
			// ToInt16 reads the cleared value as signed 16-bit; digitsValue is assumed to fit in
			// count digits, since no mask limits it.
			digitsValue = BitConverter.ToInt16(newValue, 0) + (short)(digitsValue << beginDigit * 4);
			value = digitsValue;

			return WriteSingleParaValue(digitsValue, paramAdr);
		}

		/// <summary>
		/// Returns the whole parameter when digitCnt is 0, otherwise only the selected hex digits.
		/// A failed read also returns 0, so it cannot be told apart from a stored 0.
		/// </summary>
		public int ReadEnumParam(int address, int beginDigit, int digitCnt)
		{
			int value = 0, digital = 0;
			if (deviceAccessObj.GetParameterValue(0, address, out value) != 0)
			{
				return 0;
			}

			digital = value;
			if (digitCnt != 0)
			{
				GetDigits(value, out digital, beginDigit, digitCnt);
			}

			return digital;
		}
		public void WriteFloatParam(string valueStr, int address, int count, int div, double scale)
		{
			//参数转换
			double floatValue;
			try
			{
				floatValue = double.Parse(valueStr);
			}
			catch
			{
				return;
			}

			// Converts the text to the drive's integer units as value*div/scale. Resistance 1.5
			// with div 1000 and scale 3.90625 becomes 384.
			double tempParam = (floatValue * div) / scale;
			int param = 0;
			try
			{
				// Convert.ToInt32 rounds to the nearest integer, with halves going to even. A
				// result outside the int range throws and is ignored like a parse failure.
				param = Convert.ToInt32(tempParam);
			}
			catch
			{
				return;
			}

			int lowData, highData;
			// With count 2 the value takes two consecutive parameters, low word first. For
			// example, 6553600 (0x640000) writes 0 to address and 100 to address+1. The high word
			// is written only if the low write succeeded.
			if (count == 2)
			{
				//先写低16位，然后确保不浮点转整数溢出后再写高16位
				lowData = (ushort)param;
				highData = param >> 16;
			
				if (!WriteSingleParaValue(lowData, address))
				{
					return;
				}
				WriteSingleParaValue(highData, address + 1);
				return;
			}

			WriteSingleParaValue(param, address);
		}

		/// <summary>
		/// With count 0 the value replaces the whole parameter. Otherwise the current value is
		/// read, the selected hex digits are changed through SetDigits, and the result is written
		/// back. Nothing is written if the read fails.
		/// </summary>
		public void WriteEnumParam(int value, int address, int beginDigit, int count)
		{
			if (count != 0)
			{
				int paramValue = 0;
				if (this.DeviceAccessObj.GetParameterValue(0, address, out paramValue) != 0)
				{
					return;
				}
				SetDigits(ref paramValue, value, address, beginDigit, count);
				return ;
			}
			WriteSingleParaValue(value, address);
		}
		/// <summary>
		/// Undoes the startup writes to parameters 9 and 1035 before the optional restart. This
		/// runs only when the full constructor path completed, because that path attaches the
		/// handler.
		/// </summary>
		private void K3SetupWizard_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			//恢复密码口令；清除点动运行标志；
			//恢复原有密码口令
			this.DeviceAccessObj.SetParameterValue(0, 9, m_passwordValue);
			//清除点动运行标志
			this.DeviceAccessObj.SetParameterValue(0, 1035, 0);
			if (m_motorDataBase != null)
			{
				m_motorDataBase.Dispose();
			}
			// The restart path first saves parameters through K3SaveParameters and may block for
			// several seconds while the form closes.
			if (m_isOnline && DialogResult.Yes == MessageBox.Show(My.Resources.Resources.ResetDriveEffect, My.Resources.Resources.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
			{
				ResetK3Drive();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(K3StartupWizard));
			this.treePagePanel.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// cancelBtn
			// 
			resources.ApplyResources(this.cancelBtn, "cancelBtn");
			this.wizardToolTip.SetToolTip(this.cancelBtn, resources.GetString("cancelBtn.ToolTip"));
			// 
			// hlpButton
			// 
			this.wizardToolTip.SetToolTip(this.hlpButton, resources.GetString("hlpButton.ToolTip"));
			// 
			// nextButton
			// 
			resources.ApplyResources(this.nextButton, "nextButton");
			this.wizardToolTip.SetToolTip(this.nextButton, resources.GetString("nextButton.ToolTip"));
			// 
			// finishButton
			// 
			resources.ApplyResources(this.finishButton, "finishButton");
			this.wizardToolTip.SetToolTip(this.finishButton, resources.GetString("finishButton.ToolTip"));
			this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
			// 
			// treePagePanel
			// 
			resources.ApplyResources(this.treePagePanel, "treePagePanel");
			// 
			// pagePanel
			// 
			resources.ApplyResources(this.pagePanel, "pagePanel");
			// 
			// wizNavTreeViewPanel
			// 
			resources.ApplyResources(this.wizNavTreeViewPanel, "wizNavTreeViewPanel");
			// 
			// wizNavTreeView
			// 
			this.wizNavTreeView.LineColor = System.Drawing.Color.Black;
			// 
			// buttonPanel
			// 
			resources.ApplyResources(this.buttonPanel, "buttonPanel");
			// 
			// buttonPanelTopBorderGroupBox
			// 
			resources.ApplyResources(this.buttonPanelTopBorderGroupBox, "buttonPanelTopBorderGroupBox");
			// 
			// backButton
			// 
			resources.ApplyResources(this.backButton, "backButton");
			this.wizardToolTip.SetToolTip(this.backButton, resources.GetString("backButton.ToolTip"));
			// 
			// wizNavTreeViewImageList
			// 
			this.wizNavTreeViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("wizNavTreeViewImageList.ImageStream"))) ?? this.wizNavTreeViewImageList.ImageStream;
			this.wizNavTreeViewImageList.Images.SetKeyName(0, "");
			this.wizNavTreeViewImageList.Images.SetKeyName(1, "");
			this.wizNavTreeViewImageList.Images.SetKeyName(2, "");
			this.wizNavTreeViewImageList.Images.SetKeyName(3, "");
			this.wizNavTreeViewImageList.Images.SetKeyName(4, "");
			this.wizNavTreeViewImageList.Images.SetKeyName(5, "");
			this.wizNavTreeViewImageList.Images.SetKeyName(6, "");
			this.wizNavTreeViewImageList.Images.SetKeyName(7, "");
			this.wizNavTreeViewImageList.Images.SetKeyName(8, "");
			this.wizNavTreeViewImageList.Images.SetKeyName(9, "");
			this.wizNavTreeViewImageList.Images.SetKeyName(10, "");
			// 
			// applyButton
			// 
			this.wizardToolTip.SetToolTip(this.applyButton, resources.GetString("applyButton.ToolTip"));
			// 
			// K3StartupWizard
			// 
			resources.ApplyResources(this, "$this");
			this.DoubleBuffered = true;
			this.Name = "K3SetupWizard";
			this.ShowIcon = false;
			this.ShowNavigationTree = false;
			this.ShowParameterNumberInTips = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.K3SetupWizard_FormClosing);
			this.treePagePanel.ResumeLayout(false);
			this.buttonPanel.ResumeLayout(false);
			this.buttonPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}


	/// <summary>
	/// Holds one motor's data as plain properties and writes it to a drive through a
	/// K3StartupWizard's WriteEnumParam and WriteFloatParam. Booleans go out as 0 or 1. Decimals
	/// are scaled by a per-field div and scale, and some fields take two consecutive parameters.
	/// </summary>
	public class MotorObject
	{
		#region Private Variables
		private string		m_motorModel;			
		private int			m_motorID;				
		private int 		m_motorType;			
		private bool		m_motorFlag;			
		private bool		m_motorAutoIdent;	
		
		private float		m_electResistance;		
		private float		m_electInductance;		
		private int			m_electRatedVoltage;	
		private float		m_intermittentCurrent;	
		private float		m_continuousCurrent;	
		private double		m_maximumSpeed;			
		
		private int			m_linesPerMeter;		
		private float		m_forceConstant;		
		private double		m_mass;					
		private float		m_electricalCycleLength;
		
		private float		m_torqueConstant;		
		private double		m_inertia;				
		private int			m_linesPerRevolution;	
		private byte		m_polesPerRevolution;	
		
		private int			m_encoderType;			
		private float		m_hallInputOffset;	
		private int			m_startupID;		
		private bool		m_integralLimits;		
		
		private bool		m_integralThermostat;	
		private bool		m_swProtection;			
		private double		m_rthWE;				
		private double		m_cthWE;		
		
		private double		m_rthWA;				
		private double		m_cthWA;               

		#endregion

		#region Public Attributes
		
		public string MotorModel
		{
			get
			{
				return m_motorModel;
			}
			set
			{
				m_motorModel = value;
			}
		}
		public int MotorID
		{
			get
			{
				return m_motorID;
			}
			set
			{
				m_motorID = value;
			}
		}
		public int MotorType
		{
			get
			{
				return m_motorType;
			}
			set
			{
				m_motorType = value;
			}
		}
		public bool MotorFlag
		{
			get
			{
				return m_motorFlag;
			}
			set
			{
				m_motorFlag = value;
			}
		}
		public bool MotorAutoIdent
		{
			get
			{
				return m_motorAutoIdent;
			}
			set
			{
				m_motorAutoIdent = value;
			}
		}
		public float ElectResistance
		{
			get
			{
				return m_electResistance;
			}
			set
			{
				m_electResistance = value;
			}
		}
		public float ElectInductance
		{
			get
			{
				return m_electInductance;
			}
			set
			{
				m_electInductance = value;
			}
		}
		public int ElectRatedVoltage
		{
			get
			{
				return m_electRatedVoltage;
			}
			set
			{
				m_electRatedVoltage = value;
			}
		}
		public float IntermittentCurrent
		{
			get
			{
				return m_intermittentCurrent;
			}
			set
			{
				m_intermittentCurrent = value;
			}
		}
		public float ContinuousCurrent
		{
			get
			{
				return m_continuousCurrent;
			}
			set
			{
				m_continuousCurrent = value;
			}
		}
		public double MaximumSpeed
		{
			get
			{
				return m_maximumSpeed;
			}
			set
			{
				m_maximumSpeed = value;
			}
		}
		public int LinesPerMeter
		{
			get
			{
				return m_linesPerMeter;
			}
			set
			{
				m_linesPerMeter = value;
			}
		}
		public float ForceConstant
		{
			get
			{
				return m_forceConstant;
			}
			set
			{
				m_forceConstant = value;
			}
		}
		public double Mass
		{
			get
			{
				return m_mass;
			}
			set
			{
				m_mass = value;
			}
		}
		public float ElectricalCycleLength
		{
			get
			{
				return m_electricalCycleLength;
			}
			set
			{
				m_electricalCycleLength = value;
			}
		}
		public float TorqueConstant
		{
			get
			{
				return m_torqueConstant;
			}
			set
			{
				m_torqueConstant = value;
			}
		}
		public double Inertia
		{
			get
			{
				return m_inertia;
			}
			set
			{
				m_inertia = value;
			}
		}
		public int LinesPerRevolution
		{
			get
			{
				return m_linesPerRevolution;
			}
			set
			{
				m_linesPerRevolution = value;
			}
		}
		public byte PolesPerRevolution
		{
			get
			{
				return m_polesPerRevolution;
			}
			set
			{
				m_polesPerRevolution = value;
			}
		}
		public int EncoderType
		{
			get
			{
				return m_encoderType;
			}
			set
			{
				m_encoderType = value;
			}
		}
		public float HallInputOffset
		{
			get
			{
				return m_hallInputOffset;
			}
			set
			{
				m_hallInputOffset = value;
			}
		}
		public int StartupID
		{
			get
			{
				return m_startupID;
			}
			set
			{
				m_startupID = value;
			}
		}
		public bool IntegralLimits
		{
			get
			{
				return m_integralLimits;
			}
			set
			{
				m_integralLimits = value;
			}
		}
		public bool IntegralThermostat
		{
			get
			{
				return m_integralThermostat;
			}
			set
			{
				m_integralThermostat = value;
			}
		}
		public bool SWProtection
		{
			get
			{
				return m_swProtection;
			}
			set
			{
				m_swProtection = value;
			}
		}
		public double RthWE
		{
			get
			{
				return m_rthWE;
			}
			set
			{
				m_rthWE = value;
			}
		}
		public double CthWE
		{
			get
			{
				return m_cthWE;
			}
			set
			{
				m_cthWE = value;
			}
		}
		public double RthWA
		{
			get
			{
				return m_rthWA;
			}
			set
			{
				m_rthWA = value;
			}
		}
		public double CthWA
		{
			get
			{
				return m_cthWA;
			}
			set
			{
				m_cthWA = value;
			}
		}
		# endregion

		public MotorObject()
		{
			//默认配置方式为手动配置
			m_motorAutoIdent = false;
		}
		#region Write Parameter Methods
		private void SetAutoMotorIden(K3StartupWizard form)
		{
			// Count 1 here changes only hex digit 0 of parameter 7 and keeps its other digits; the
			// remaining flag setters overwrite the whole parameter.
			if (!m_motorAutoIdent)
			{
				form.WriteEnumParam(0, 7, 0, 1);
				return;
			}
			form.WriteEnumParam(1, 7, 0, 1);
		}

		private void SetMotorFlag(K3StartupWizard form)
		{
			if (!m_motorFlag)
			{
				form.WriteEnumParam(0, 800, 0, 0);
				return;
			}
			form.WriteEnumParam(1, 800, 0, 0);
		}

		private void SetMotorType(K3StartupWizard form)
		{
			form.WriteEnumParam(m_motorType, 801, 0, 0);
		}

		private void SetElectRatedVoltage(K3StartupWizard form)
		{
			form.WriteFloatParam(m_electRatedVoltage.ToString(), 806, 1,
														1, 1);

		}
		
		private void SetElectResistance(K3StartupWizard form)
		{
			// For example, 2.0 is written as 2.0*1000/3.90625 = 512.
			form.WriteFloatParam(m_electResistance.ToString(), 802, 1, 
														1000, 
														3.90625);
		}
		
		private void SetElectInductance(K3StartupWizard form)
		{
			form.WriteFloatParam(m_electInductance.ToString(), 803, 1, 
														1000, 
														3.90625);
		}
		
		private void SetIntermittentCurrent(K3StartupWizard form)
		{
			// For example, 2.5 becomes 2.5*100/0.78125 = 320.
			form.WriteFloatParam(m_intermittentCurrent.ToString(), 804,
														1, 100,
														0.78125);
		}
		
		private void SetContinuousCurrent(K3StartupWizard form)
		{
			form.WriteFloatParam(m_continuousCurrent.ToString(), 805, 1, 
							100,
							0.78125);
		}
		
		private void SetEncoderType(K3StartupWizard form)
		{
			form.WriteEnumParam(m_encoderType, 807, 0, 0);
		}
		
		private void SetStartupType(K3StartupWizard form)
		{
			form.WriteEnumParam(m_startupID, 834, 0, 0);
		}
		
		private void SetHallInputOffset(K3StartupWizard form)
		{
			form.WriteFloatParam(m_hallInputOffset.ToString(), 808, 1, 1, 1);
		}
		
		private void SetIntegralLimits(K3StartupWizard form)
		{
			if (!m_integralLimits)
			{
				form.WriteEnumParam(0, 835, 0, 0);
				return;
			}
			form.WriteEnumParam(1, 835, 0, 0);
		}

		private void SetIntegralThermostat(K3StartupWizard form)
		{
			if (!m_integralThermostat)
			{
				form.WriteEnumParam(0, 824, 0, 0);
				return;
			}
			form.WriteEnumParam(1, 824, 0, 0);
		}

		private void SetSwProtection(K3StartupWizard form)
		{
			if (!m_swProtection)
			{
				form.WriteEnumParam(0, 823, 0, 0);
				return;
			}
			form.WriteEnumParam(1, 823, 0, 0);
		}
		
		private void SetTorqueConstant(K3StartupWizard form)
		{
			form.WriteFloatParam(m_torqueConstant.ToString(), 809, 
														1, 10000, 
														2.44140625);
		}

		private void SetInertia(K3StartupWizard form)
		{
			// Uses parameters 810 and 811, low word first. For example, 100 becomes
			// 100*1000/0.0152587890625 = 6553600, split into 0 and 100.
			form.WriteFloatParam(m_inertia.ToString(), 810 /*低32=高32+1*/, 2, 
														1000, 0.0152587890625);
		}

		private void SetMaxRotarySpeed(K3StartupWizard form)
		{
			form.WriteFloatParam(m_maximumSpeed.ToString(), 815, 1, 1, 1);
		}
		
		private void SetPolesRevolution(K3StartupWizard form)
		{
			form.WriteFloatParam(m_polesPerRevolution.ToString(), 812, 1, 1, 1);
		}
		
		private void SetLinesRevolution(K3StartupWizard form)
		{
			// A div and scale of 1 keep the count unchanged, but still split it over 813 and 814.
			form.WriteFloatParam(m_linesPerRevolution.ToString(), 813, 2, 1, 1);
		}
		
		private void SetMaxLinearSpeed(K3StartupWizard form)
		{
			form.WriteFloatParam(m_maximumSpeed.ToString(), 822, 1,
														100, 0.390625);
		}
		
		private void SetMass(K3StartupWizard form)
		{
			//低32=高32+1
			form.WriteFloatParam(m_mass.ToString(), 817, 2, 
				1000, 0.0152587890625);
		}
		
		private void SetLinesPerMeter(K3StartupWizard form)
		{
			form.WriteFloatParam(m_linesPerMeter.ToString(), 820, 2, 1, 1);
		}
		
		private void SetForceConstant(K3StartupWizard form)
		{
			form.WriteFloatParam(m_forceConstant.ToString(), 816, 1,  
				100, 6.25);
		}
		
		private void SetElectricalCycleLen(K3StartupWizard form)
		{
			form.WriteFloatParam(m_electricalCycleLength.ToString(), 819, 1, 
														10, 1);
		}
		
		private void SetRthWE(K3StartupWizard form)
		{
			form.WriteFloatParam(m_rthWE.ToString(), 825, 2,
														100, 
														0.00152587890625);
		}
		
		private void SetCthWE(K3StartupWizard form)
		{
			form.WriteFloatParam(m_cthWE.ToString(), 827, 2,
														100,
														0.390625);
		}
		
		private void SetRthWA(K3StartupWizard form)
		{
			form.WriteFloatParam(m_rthWA.ToString(), 829, 2,
														100, 
														0.00152587890625 );
		}
		
		private void SetCthWA(K3StartupWizard form)
		{
			form.WriteFloatParam(m_cthWA.ToString(), 831, 2,
														100,
														0.390625);
		}
		
		/// <summary>
		/// Writes the fields in a fixed sequence with no return value. Each helper stops quietly on
		/// its own failure, so a failed write does not stop the later ones.
		/// </summary>
		public void SetMotorParameters(K3StartupWizard form)
		{
			SetAutoMotorIden(form);
			SetMotorFlag(form);
			SetMotorType(form);
			// The scale-unit manager is told the motor type right after the drive parameter is
			// written, before any type-specific values.
			form.ScaleUnitManager.SetMotorType(MotorType);
			
			// Type 0 writes the rotary set, and any other type writes the linear set; both sets
			// share the maximum speed field at different addresses and scaling.
			if (MotorType == 0)
			{
				SetTorqueConstant(form);
				SetInertia(form);
				SetPolesRevolution(form);
				SetLinesRevolution(form);
				SetMaxRotarySpeed(form);
			}
			else
			{
				SetMass(form);
				SetLinesPerMeter(form);
				SetForceConstant(form);
				SetElectricalCycleLen(form);
				SetMaxLinearSpeed(form);
			}
			SetIntegralLimits(form);
			SetElectRatedVoltage(form);
			SetElectResistance(form);
			SetElectInductance(form);
			SetIntermittentCurrent(form);
			SetContinuousCurrent(form);
			SetEncoderType(form);
			SetStartupType(form);
			SetHallInputOffset(form);
			SetIntegralThermostat(form);
			SetSwProtection(form);
			// The four thermal values are written only when software protection is on; when it is
			// off the drive keeps whatever it held.
			if (SWProtection)
			{
				SetRthWE(form);
				SetCthWE(form);
				SetRthWA(form);
				SetCthWA(form);
			}
			//K3无保存动作
		}
		#endregion
	}
}
