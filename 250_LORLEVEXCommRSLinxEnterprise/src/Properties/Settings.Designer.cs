namespace LORLEVEX.Comm.RSLinxEnterprise.Properties
{
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
#pragma warning disable SA1114 // Parameter list should follow declaration
#pragma warning disable SA1500 // Braces should not be omitted from multi-line child statement
  internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
  {
    private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

    /// <summary>
    /// Load the default instance from the properties
    /// </summary>
    public static Settings Default
    {
      get
      {
        return defaultInstance;
      }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("-1")]
    public int WindowHeight
    {
      get
      {
        return ((int)(this["WindowHeight"]));
      }

      set
      {
        this["WindowHeight"] = value;
      }
    }
    
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("-1")]
    public int WindowWidth
    {
      get
      {
        return ((int)(this["WindowWidth"]));
      }

      set
      {
        this["WindowWidth"] = value;
      }
    }
    
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
    public global::System.Windows.Forms.FormWindowState WindowState
    {
      get
      {
        return ((global::System.Windows.Forms.FormWindowState)(this["WindowState"]));
      }

      set
      {
        this["WindowState"] = value;
      }
    }
  }
#pragma warning restore SA1500 // Braces should not be omitted from multi-line child statement
}
