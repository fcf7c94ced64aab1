using System;
using System.ComponentModel;



namespace ZenmeTro
{
	#region Public Instantiable Wizard Types

	/// <summary>
	/// AllowMultiple is left at its default, so a target can carry at most one WizardType
	/// attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class WizardType : System.Attribute
	{
    protected WizardTypes m_nWizardType;
		public WizardType(WizardTypes nType)
		{
			this.m_nWizardType =  nType;
		}
		public WizardTypes wizardType 
		{
			get 
			{
				return this.m_nWizardType;
			}
		}

    /// <summary>
    /// Any value not listed, including ones added to WizardTypes later, falls back to the "Other"
    /// text.
    /// </summary>
    public static string GetTypeName(WizardTypes type)
    {
      switch (type)
      {
        case WizardTypes.Application:
          return My.Resources.ZenmeTroResource.Wizard_Type_Application;
        case WizardTypes.Diagnostic:
          return My.Resources.ZenmeTroResource.Wizard_Type_Diagnostic;
        case WizardTypes.Other:
          return My.Resources.ZenmeTroResource.Wizard_Type_Other;
        case WizardTypes.Startup:
          return My.Resources.ZenmeTroResource.Wizard_Type_Startup;
        default:
          return My.Resources.ZenmeTroResource.Wizard_Type_Other;
      }
    }

    public string GetTypeName()
    {
      return GetTypeName(this.m_nWizardType);
    }




  }
  #endregion
  #region Public Wizard Tool Tip and Description
  /// <summary>
  /// This attribute allows a wizard DLL to inform the client what its
  /// name/description is, and what the tool tip should be.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public class WizardDescTipAttribute : System.Attribute
  {
    /// <summary>
    /// These start empty, so the getters never return null unless a resource lookup returns null.
    /// </summary>
    private string m_Desc = "";
    private string m_Tip = "";
    public string WizardDescription
    {
      get { return this.m_Desc; }
    }
    public string WizardToolTips
    {
      get { return this.m_Tip; }
    }
    /// <summary>
    /// Reads the fixed resource keys "WizardDescription" and "WizardToolTips" from WizardClass's
    /// assembly. WizardClass must not be null, because its Assembly is read before the try.
    /// </summary>
    public WizardDescTipAttribute(string DescriptionResourceName, System.Type WizardClass)
    {
      System.Resources.ResourceManager TextResources =
        new System.Resources.ResourceManager(DescriptionResourceName, WizardClass.Assembly);
      // ResourceManager looks resources up lazily. A missing resource set surfaces here, not in
      // the constructor, and leaves both strings empty.
      try
      {
        // GetString returns null for a missing key without throwing, so the catch does not cover
        // that case.
        m_Desc = TextResources.GetString("WizardDescription");
        m_Tip = TextResources.GetString("WizardToolTips");
      }
      catch
      {
        m_Desc = m_Tip = "";
      }
    }
    public WizardDescTipAttribute(string WizardDescription, string WizardToolTips)
    {
      m_Desc = WizardDescription;
      m_Tip = WizardToolTips;
    }
    /// <summary>
    /// Same as the first resource overload, but the caller chooses the keys.
    /// </summary>
    public WizardDescTipAttribute(string DescriptionResourceName, System.Type WizardClass,
      string DescriptionString, string ToolTipString)
    {
      System.Resources.ResourceManager TextResources =
        new System.Resources.ResourceManager(DescriptionResourceName, WizardClass.Assembly);
      try
      {
        m_Desc = TextResources.GetString(DescriptionString);
        m_Tip = TextResources.GetString(ToolTipString);
      }
      catch
      {
        m_Desc = m_Tip = "";
      }
    }
  }
	#endregion
}

namespace ZenmeTro
{
#region Client Application Identification
/// <summary>
/// This indicates the particulars about the client application
/// </summary>
public enum eClientApp
{
  /// <summary>
  /// invalid or unknown client application
  /// </summary>
  Undefined,
  /// <summary>
  /// DriveExplorer
  /// </summary>
  DriveExplorer,
  /// <summary>
  /// DriveTools
  /// </summary>
  DriveTools,
  /// <summary>
  /// Profile (device add-on)
  /// </summary>
  AddOnProfile,
  /// <summary>
  /// NewApp (default wizard)
  /// </summary>
  NewApp,
  /// <summary>
  /// IDF
  /// </summary>
  IDF,
  /// <summary>
  /// Rss, RssLite and EcProxyPlugin hosts (the wizards hold back some pages for these)
  /// </summary>
  Rss,
  RssLite,
  EcProxyPlugin,
  /// <summary>
  /// e_CCW, e_Studio5000 and e_RSLogix5000 hosts (the PF523 wizard holds back some pages for these)
  /// </summary>
  e_CCW,
  e_Studio5000,
  e_RSLogix5000,
  /// <summary>
  /// PortalDPI, sWizards and eHHPConfigWiz hosts (the PF755 wizards reset their access level
  /// through the first and hold back their data link pages for the others)
  /// </summary>
  PortalDPI,
  sWizards,
  eHHPConfigWiz,
  /// <summary>
  /// CopyCat and ConfigCat hosts (the PF700VC wizard's direction test page holds back its
  /// checks for these)
  /// </summary>
  CopyCat,
  ConfigCat,
  /// <summary>
  /// PFXDriveTools, IDPDriveTools and DriveExecutive hosts (the PF700S wizard offers other motor
  /// control choices and reset steps for these)
  /// </summary>
  PFXDriveTools,
  IDPDriveTools,
  DriveExecutive,
  /// <summary>
  /// the data log editor, which opens parameter properties read only
  /// </summary>
  peiClientAppDataLogEditor,
  /// <summary>
  /// the automatic device configuration auditor
  /// </summary>
  ADCAuditWizard
}
#endregion
}

namespace ZenmeTro
{
  #region ClientLevelFlags enumeration

  /// <summary>
  /// Flags corresponding to client levels
  /// </summary>
  [FlagsAttribute] 
    public enum ClientLevelFlags
  {
    /// <summary>
    /// Lite
    /// </summary>
    Lite = 0x0001,
    /// <summary>
    /// Full
    /// </summary>
    Full = 0x0002,
    /// <summary>
    /// All
    /// </summary> 
    All = Lite | Full,  
  };

  #endregion

	#region Device structure

  /// <summary>
	/// Structure corresponding to characteristics of a device profile 
	/// </summary>
	public struct Device
	{
		/// <summary>
		/// Family code of the device profile
		/// </summary>
		public int nFamilyCode;
		/// <summary>
		/// Configuration code of the device profile
		/// </summary>
		public int nConfigCode;
		/// <summary>
		/// Firmware version of the device profile
		/// </summary>
		public double dFirmWareVersion;
		/// <summary>
		/// Indicates is the firmware version is the minimum firmware rev
		/// </summary>
		public bool bFWVerIsMinimum;
		/// <summary>
		/// Custom code of the device profile
		/// </summary>
		public int nCustomCode;
	};
	#endregion
}

namespace ZenmeTro
{
#region StructReferenceOrFeedBackInfo structure
/// <summary>
/// Structure corresponding to Reference Feedback Information of a device
/// </summary>
public struct StructReferenceOrFeedBackInfo
{
	/// <summary>
	/// Version number
	/// </summary>
  public int nVersion;

	#region ReferenceInfo
	/// <summary>
	/// Bit field indicating the descriptor attributes of the reference value.  
	/// Bit description:<BR>
	/// 0 - BOOL: Indicates if parameter "value" can be changed via comm --> has WRITE ATTR<BR>
	/// 1 - BOOL: Indicates if the range for the parameter is fixed or variable
	/// </summary>
	public int BOOLArrayRefDescriptor;

	/// <summary>
	/// Value of the parameter containing the current reference value
	/// </summary>
	public int nRefValue;
	/// <summary>
	/// Value of parameter that contains min limit on reference
	/// </summary>
	public int nRefMinValue;
	/// <summary>
	/// Value of parameter that contains max limit on reference
	/// </summary>
	public int nRefMaxValue;
	/// <summary>
	/// Value of the parameter that contains the multiplier to provide scaling
	/// </summary>
	public Int16 nRefMultiplier;
	/// <summary>
	/// Value of the parameter that contains the divisor to provide scaling
	/// </summary>
	public Int16 nRefDivisor;
	/// <summary>
	/// Value of the parameter that contains the base to provide biasing of value.
	/// </summary>
	public Int16 nRefBase;
  /// <summary>
  /// Accounts for 90PT
  /// </summary>
  public Int16 nRefOffset;
  /// <summary>
	/// Value String of the parameter that contains the units of the parameter value
	/// </summary>
  public string strRefUnit;

	#endregion

	#region FeedBackInfo
	/// <summary>
	/// Bit field indicating the descriptor attributes of the feedback value.  
	/// Bit description:<BR>
	/// 0 - BOOL: Indicates if parameter "value" can be changed via comm --> has WRITE ATTR<BR>
	/// 1 - BOOL: Indicates if the range for the parameter is fixed or variable
	/// </summary>
	public int BOOLArrayFeedbackDescriptor;

	/// <summary>
	/// Value of parameter that contains min limit on feedback
	/// </summary>
	public int nFeedbackMinValue;
	/// <summary>
	/// Value of parameter that contains max limit on feedback
	/// </summary>
	public int nFeedbackMaxValue;
	/// <summary>
	/// Value of the parameter that contains the multiplier to provide scaling
	/// </summary>
	public Int16 nFeedbackMutiplier;
	/// <summary>
	/// Value of the parameter that contains the divisor to provide scaling
	/// </summary>
	public Int16 nFeedbackDivisor;
	/// <summary>
	/// Value of the parameter that contains the base to provide biasing of value
	/// </summary>
	public Int16 nFeedbackBase;

  /// <summary>
  /// Accounts for 90PT
  /// </summary>
	public Int16 nFeedbackOffset;
	/// <summary>
	/// Text string of the parameter units "HERTZ, RPM, MM/S"
	/// </summary>
	public string strFeedbackUnit;
	#endregion
}	
#endregion
#region StructSIReferenceOrFeedBackInfo structure
/// <summary>
/// Structure corresponding to Reference Feedback Information of a device.
/// This structure has the new SI-enhancements
/// </summary>
public struct StructSIReferenceOrFeedBackInfo
{
  //Values are either Primary reference or RegenPrimary reference
  public byte nRefSignificantDigits;
  /// <summary>
  /// The SI fields give display precision and float limits, next to the integer limits in
  /// StructReferenceOrFeedBackInfo.
  /// </summary>
  public byte nRefMaxDecimals;

  public byte nFeedbackSignificantDigits;
  public byte nFeedbackMaxDecimals;
  
  public float fRefPreloadValue;
  public float fRefMaxValue;
  public float fRefMinValue;

  public float fFeedbackMaxValue;
  public float fFeedbackMinValue;

  public string sReferenceUnits;
  public string sFeedbackUnits;
}	
#endregion
}
