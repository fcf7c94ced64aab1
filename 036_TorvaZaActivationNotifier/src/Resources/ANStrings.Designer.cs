namespace TorvaZa.ActivationNotifier.Resources
   {
   /// <summary>
   ///   A strongly-typed resource class, for looking up localized strings, etc.
   /// </summary>
   [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
   [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
   internal class ANStrings
      {
      private static global::System.Resources.ResourceManager resourceMan;

      private static global::System.Globalization.CultureInfo resourceCulture;

      internal ANStrings()
         {
         }

      [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
      internal static global::System.Resources.ResourceManager ResourceManager
         {
         get
            {
            if (object.ReferenceEquals(resourceMan, null))
               {
               global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TorvaZa.ActivationNotifier.Resources.ANStrings", typeof(ANStrings).Assembly);
               resourceMan = temp;
               }
            return resourceMan;
            }
         }

      [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
      internal static global::System.Globalization.CultureInfo Culture
         {
         get { return resourceCulture; }
         set { resourceCulture = value; }
         }

      internal static string Error
         {
         get { return ResourceManager.GetString("Error", resourceCulture); }
         }

      internal static string ErrorFTAMNotFound
         {
         get { return ResourceManager.GetString("ErrorFTAMNotFound", resourceCulture); }
         }

      internal static string IconToolTip
         {
         get { return ResourceManager.GetString("IconToolTip", resourceCulture); }
         }

      internal static string NewExpirationDate
         {
         get { return ResourceManager.GetString("NewExpirationDate", resourceCulture); }
         }

      internal static string NewVersion
         {
         get { return ResourceManager.GetString("NewVersion", resourceCulture); }
         }

      internal static string RenewalNoticeBalloonCaption
         {
         get { return ResourceManager.GetString("RenewalNoticeBalloonCaption", resourceCulture); }
         }

      internal static string RenewalNoticeBalloonTextActivationRenewalFailed
         {
         get { return ResourceManager.GetString("RenewalNoticeBalloonTextActivationRenewalFailed", resourceCulture); }
         }

      internal static string RenewalNoticeBalloonTextActivationRenewalSucceeded
         {
         get { return ResourceManager.GetString("RenewalNoticeBalloonTextActivationRenewalSucceeded", resourceCulture); }
         }

      internal static string RenewalNoticeBalloonTextFailure
         {
         get { return ResourceManager.GetString("RenewalNoticeBalloonTextFailure", resourceCulture); }
         }

      internal static string RenewalNoticeBalloonTextMultipleRenewals
         {
         get { return ResourceManager.GetString("RenewalNoticeBalloonTextMultipleRenewals", resourceCulture); }
         }

      internal static string RenewalNoticeBalloonTextOneRenewal
         {
         get { return ResourceManager.GetString("RenewalNoticeBalloonTextOneRenewal", resourceCulture); }
         }

      internal static string ServerNoticeBalloonCaption
         {
         get { return ResourceManager.GetString("ServerNoticeBalloonCaption", resourceCulture); }
         }

      internal static string ServerNoticeBalloonTextMultipleIssues
         {
         get { return ResourceManager.GetString("ServerNoticeBalloonTextMultipleIssues", resourceCulture); }
         }

      internal static string ServerNoticeBalloonTextOneServerUnresponsive
         {
         get { return ResourceManager.GetString("ServerNoticeBalloonTextOneServerUnresponsive", resourceCulture); }
         }

      internal static string ServerNoticeBalloonTextOneServerUpdateNeeded
         {
         get { return ResourceManager.GetString("ServerNoticeBalloonTextOneServerUpdateNeeded", resourceCulture); }
         }

      internal static string StatusNeedsUpdate
         {
         get { return ResourceManager.GetString("StatusNeedsUpdate", resourceCulture); }
         }

      internal static string StatusRenewFailed
         {
         get { return ResourceManager.GetString("StatusRenewFailed", resourceCulture); }
         }

      internal static string StatusRenewSuccessful
         {
         get { return ResourceManager.GetString("StatusRenewSuccessful", resourceCulture); }
         }

      internal static string StatusUnknown
         {
         get { return ResourceManager.GetString("StatusUnknown", resourceCulture); }
         }

      internal static string StatusUnresponsive
         {
         get { return ResourceManager.GetString("StatusUnresponsive", resourceCulture); }
         }
      }
   }
