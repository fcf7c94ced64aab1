using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;

namespace PFDCStartupWizard.My.Resources
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode]
	internal class PFDC_SpeedRegTune_Page2
	{
		private static global::System.Resources.ResourceManager resourceMan;

		internal PFDC_SpeedRegTune_Page2()
		{
		}

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new global::System.Resources.ResourceManager("PFDCStartupWizard.PFDC_SpeedRegTune_Page.PFDC_SpeedRegTune_Page2", typeof(PFDC_SpeedRegTune_Page2).Assembly);
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get;
			set;
		}

		internal static string ApplyChangesNeeded
		{
			get
			{
				return ResourceManager.GetString("ApplyChangesNeeded", Culture);
			}
		}

		internal static string Cancel
		{
			get
			{
				return ResourceManager.GetString("Cancel", Culture);
			}
		}

		internal static string CancelEtc
		{
			get
			{
				return ResourceManager.GetString("CancelEtc", Culture);
			}
		}

		internal static string CompletedTestsText
		{
			get
			{
				return ResourceManager.GetString("CompletedTestsText", Culture);
			}
		}

		internal static string CompleteMotorData
		{
			get
			{
				return ResourceManager.GetString("CompleteMotorData", Culture);
			}
		}

		internal static string ControlError
		{
			get
			{
				return ResourceManager.GetString("ControlError", Culture);
			}
		}

		internal static string ControlErrorMessage
		{
			get
			{
				return ResourceManager.GetString("ControlErrorMessage", Culture);
			}
		}

		internal static string DriveOffline
		{
			get
			{
				return ResourceManager.GetString("DriveOffline", Culture);
			}
		}

		internal static string FreeRotationText
		{
			get
			{
				return ResourceManager.GetString("FreeRotationText", Culture);
			}
		}

		internal static string Go
		{
			get
			{
				return ResourceManager.GetString("Go", Culture);
			}
		}

		internal static string NoChangesMade
		{
			get
			{
				return ResourceManager.GetString("NoChangesMade", Culture);
			}
		}

		internal static string PleaseWait
		{
			get
			{
				return ResourceManager.GetString("PleaseWait", Culture);
			}
		}

		internal static string Progress_StartDrive
		{
			get
			{
				return ResourceManager.GetString("Progress_StartDrive", Culture);
			}
		}

		internal static string Progress_Stop2_Fault
		{
			get
			{
				return ResourceManager.GetString("Progress_Stop2_Fault", Culture);
			}
		}

		internal static string Progress_Stop2_Success
		{
			get
			{
				return ResourceManager.GetString("Progress_Stop2_Success", Culture);
			}
		}

		internal static string Progress_StopDrive
		{
			get
			{
				return ResourceManager.GetString("Progress_StopDrive", Culture);
			}
		}

		internal static string Progress_UpdateInfo
		{
			get
			{
				return ResourceManager.GetString("Progress_UpdateInfo", Culture);
			}
		}

		internal static string Progress_WaitForTune
		{
			get
			{
				return ResourceManager.GetString("Progress_WaitForTune", Culture);
			}
		}

		internal static string ReadOnlyMode
		{
			get
			{
				return ResourceManager.GetString("ReadOnlyMode", Culture);
			}
		}

		internal static string Result_Cancel
		{
			get
			{
				return ResourceManager.GetString("Result_Cancel", Culture);
			}
		}

		internal static string Result_Error
		{
			get
			{
				return ResourceManager.GetString("Result_Error", Culture);
			}
		}

		internal static string Result_Fault
		{
			get
			{
				return ResourceManager.GetString("Result_Fault", Culture);
			}
		}

		internal static string Result_Success
		{
			get
			{
				return ResourceManager.GetString("Result_Success", Culture);
			}
		}

		internal static string Speed
		{
			get
			{
				return ResourceManager.GetString("Speed", Culture);
			}
		}

		internal static string StartInhibits
		{
			get
			{
				return ResourceManager.GetString("StartInhibits", Culture);
			}
		}

		internal static string StartSelfTune
		{
			get
			{
				return ResourceManager.GetString("StartSelfTune", Culture);
			}
		}

		internal static string StartSelfTuneCaption
		{
			get
			{
				return ResourceManager.GetString("StartSelfTuneCaption", Culture);
			}
		}

		internal static string Status
		{
			get
			{
				return ResourceManager.GetString("Status", Culture);
			}
		}

		internal static string TestCompleteCancel
		{
			get
			{
				return ResourceManager.GetString("TestCompleteCancel", Culture);
			}
		}

		internal static string TestCompleteError
		{
			get
			{
				return ResourceManager.GetString("TestCompleteError", Culture);
			}
		}

		internal static string TestCompleteFault
		{
			get
			{
				return ResourceManager.GetString("TestCompleteFault", Culture);
			}
		}

		internal static string TestCompleteYes
		{
			get
			{
				return ResourceManager.GetString("TestCompleteYes", Culture);
			}
		}

		internal static string TuningInfo
		{
			get
			{
				return ResourceManager.GetString("TuningInfo", Culture);
			}
		}

		internal static string TuningText
		{
			get
			{
				return ResourceManager.GetString("TuningText", Culture);
			}
		}
	}
}
