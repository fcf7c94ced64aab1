using System.Collections.ObjectModel;

using TorvaZa.ActivationNotifier.Resources;

namespace TorvaZa.ActivationNotifier
   {
   /// <summary>
   /// Class for holding the results of a renewal attempt
   /// </summary>
   public class RenewStatusItem
       {
       /// <summary>
       /// Set from RehostInfo.Error in ProcessRenewResults: an empty error gives RenewalSucceeded,
       /// anything else gives RenewalFailed.
       /// </summary>
       public enum StatusValue
           {
           RenewalSucceeded,
           RenewalFailed
           }

       public string ActivationName { get; private set; }
       public string ActivationSerialNumber { get; private set; }
       public string ActivationBindingID { get; private set; }
       public string RenewMessage { get; private set; }

       /// <summary>
       /// The only settable member, so the checkbox column can bind to it; every item starts
       /// unselected.
       /// </summary>
       public bool IsSelected
           {
           get; set;
           }

       public StatusValue Status
           {
           get; private set;
           }

       public RenewStatusItem(string activationName, string activationSerialNumber,
			       string bindingID, string renewMessage, StatusValue status)
           {
           this.ActivationName = activationName;
           this.ActivationSerialNumber = activationSerialNumber;
           this.ActivationBindingID = bindingID;
           this.RenewMessage = renewMessage;
           this.Status = status;
           this.IsSelected = false;
           }
       }

   /// <summary>
   /// Class for holding the results of a server communication attempt
   /// </summary>
   public class ServerStatusItem 
       {
       public enum StatusValue
           {
           Unknown,
           NeedsUpdate,
           Unresponsive
           }

       public string ServerName { get; private set; }
       public StatusValue Status { get; private set; }

       public ServerStatusItem(string serverName, StatusValue status)
           {
           this.ServerName = serverName;
           this.Status = status;
           }
       }

   /// <summary>
   /// Class representing a collection of RenewStatusItem objects.  Defined this
   /// way so it can be used as a resource in WPF
   /// </summary>
   public class RenewStatusList : ObservableCollection<RenewStatusItem>
      {
      /// <summary>
      /// Fixed at construction; the completion handler uses it to choose between RenewalsToAttempt
      /// and RenewAttempted.
      /// </summary>
      public bool Manual { get; private set; }

      /// <summary>
      /// Inherits a public parameterless constructor from nowhere, so a WPF resource of this type
      /// needs this flag passed in code.
      /// </summary>
      public RenewStatusList( bool bManual )
         {
         this.Manual = bManual;
         }
      }

   /// <summary>
   /// Class representing a collection of ServerStatusItem objects.  Defined this
   /// way so it can be used as a resource in WPF
   /// </summary>
   public class ServerStatusList : ObservableCollection<ServerStatusItem>
       {
       /// <summary>
       /// Needs a public parameterless constructor so it can be declared as a WPF resource.
       /// </summary>
       public ServerStatusList()
           {
           }
       }
   }
