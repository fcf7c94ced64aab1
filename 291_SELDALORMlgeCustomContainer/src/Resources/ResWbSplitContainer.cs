namespace SELDALOR.Mlge.CustomContainer.Resources {
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  [System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public class ResWbSplitContainer {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal ResWbSplitContainer() {
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Resources.ResourceManager ResourceManager {
      get {
        if (object.ReferenceEquals(resourceMan, null)) {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SELDALOR.Mlge.CustomContainer.Resources.ResWbSplitContainer", typeof(ResWbSplitContainer).Assembly);
          resourceMan = temp;
        }
        return resourceMan;
      }
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Globalization.CultureInfo Culture {
      get {
        return resourceCulture;
      }
      set {
        resourceCulture = value;
      }
    }
    
    public static string HorizontalSplit {
      get {
        return ResourceManager.GetString("HorizontalSplit", resourceCulture);
      }
    }
    
    public static string InstructionTooltip {
      get {
        return ResourceManager.GetString("InstructionTooltip", resourceCulture);
      }
    }
    
    public static string LdPanelTooltip {
      get {
        return ResourceManager.GetString("LdPanelTooltip", resourceCulture);
      }
    }
  }
}
