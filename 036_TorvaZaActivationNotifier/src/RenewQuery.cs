/*
 * Finds activations that can be renewed and renews them through the tool model on a background
 * worker, publishing the outcome as a RenewStatusList and an OperationState that raise change
 * notifications for binding. A check is started with BeginCheckRenewals. In automatic mode it
 * renews everything found at once. In manual mode it only lists the candidates, so the user can
 * pick some and call BeginDoRenewals, which matches the picks against the groups cached by that
 * check. Both paths share one worker field, which the completion handlers unhook and clear so the
 * next Begin call can start. ColumnWidthConverter turns OperationState into list column widths.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using TorvaZa.FactoryTalk.FTACore;
using TorvaZa.FactoryTalk.ExceptionManagement;
using TorvaZa.ActivationNotifier.Resources;

namespace TorvaZa.ActivationNotifier
   {
   public class RenewQuery : INotifyPropertyChanged
      {
      /// <summary>
      /// The completion handlers clear and refill this list in place rather than replacing it, so
      /// bindings to RenewStatus keep seeing the same instance.
      /// </summary>
      private RenewStatusList renewStatusList = new RenewStatusList(false);

      public event PropertyChangedEventHandler PropertyChanged;

      void NotifyPropertyChanged(string info)
         {
         if (this.PropertyChanged != null)
            {
            this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
         }

      public enum ListViewColumns
         {
         CheckBoxCol,
         ActivationNameCol,
         ActivationSerialNumberCol,
         ActivationBindingCol,
         RenewMessageCol,
         StatusCol
         }

      public enum OpState
         {
         WSNotAvailable,
         NotStarted,
         CheckingPending,
         NoRenewals,
         RenewalsToAttempt,
         RenewPending,
         RenewAttempted,
         CheckingFailed,
         }

      OpState operationState = OpState.NotStarted;

      public OpState OperationState
         {
         get { return operationState; }
         set
            {
            // Assigning the current state again raises nothing; only real transitions notify
            // listeners.
            if (value != this.operationState)
               {
               this.operationState = value;
               NotifyPropertyChanged( "OperationState" );
               }
            }
         }

      public RenewStatusList RenewStatus
         {
         get { return this.renewStatusList; }
         }

      IToolModel model;
      /// <summary>
      /// Groups cached by the last check. RenewActivationsManually looks up the user's picks here,
      /// so a check must have run before a manual renewal.
      /// </summary>
      IEnumerable<IGrouping<object, RefreshInfo>> renewableActivations;
      /// <summary>
      /// Single worker shared by checks and renewals; it is non-null while an operation started by
      /// a Begin method has not completed.
      /// </summary>
      BackgroundWorker worker;

      public RenewQuery(IToolModel model)
         {
         this.model = model;
         }

      /// <summary>
      /// Runs on the worker thread and returns null when the web service is unavailable. Otherwise,
      /// in automatic mode it renews every group found and reports the outcome. In manual mode it
      /// reports the unrenewed candidates so the user can choose.
      /// </summary>
      RenewStatusList CheckRenewals( bool bManual )
         {
         RenewStatusList statuslist = null;

         //only if the web server is running
         if (this.model.IsWSAvailable())
            {
            this.renewableActivations = RenewActivationsQuery();

            if (!bManual)
               {
               RenewActivatonsDo(this.renewableActivations);
               }

            statuslist = ProcessRenewResults(this.renewableActivations, bManual);
            }
         else
            {
            // This state change is raised from the worker thread; the null result then leaves the
            // state untouched in CheckRenewalsCompleted.
            this.OperationState = OpState.WSNotAvailable;
            }

         return statuslist;
         }


      void CheckRenewalsAsync(object sender, DoWorkEventArgs e)
         {
         e.Result = CheckRenewals( (bool)e.Argument );
         }

      void DoRenewalsAsync(object sender, DoWorkEventArgs e)
         {
         e.Result = RenewActivationsManually( (List<string[]>)e.Argument );
         }


      /// <summary>
      /// Runs when the check worker finishes. A thrown exception becomes CheckingFailed. A
      /// non-empty result becomes RenewalsToAttempt for a manual check or RenewAttempted for an
      /// automatic one. An empty result becomes NoRenewals.
      /// </summary>
      void CheckRenewalsCompleted(object sender, RunWorkerCompletedEventArgs e)
         {
         try
            {
            // The list is cleared before the error check, so a failed check also leaves it empty.
            this.renewStatusList.Clear();
            if( e.Error != null )
               {
               this.OperationState = OpState.CheckingFailed;
               return;
               }
            RenewStatusList statuslist = e.Result as RenewStatusList;
            if( statuslist != null )
               {
               foreach( RenewStatusItem item in statuslist )
                  {
                  this.renewStatusList.Add( item );
                  }

               if( this.renewStatusList.Count > 0 )
                  {
                  this.OperationState = statuslist.Manual ? OpState.RenewalsToAttempt : OpState.RenewAttempted;
                  }
               else if( this.OperationState != OpState.WSNotAvailable )
                  {
                  this.OperationState = OpState.NoRenewals;
                  }
               }
            }
         finally
            {
            // Unhooking and nulling the worker in finally lets BeginCheckRenewals or
            // BeginDoRenewals start a new one even if handling the result throws.
            worker.DoWork -= CheckRenewalsAsync;
            worker.RunWorkerCompleted -= CheckRenewalsCompleted;
            worker.Dispose();
            worker = null;
            }
         }

      void DoRenewalsCompleted(object sender, RunWorkerCompletedEventArgs e)
         {
         try
            {
            this.renewStatusList.Clear();
            RenewStatusList statuslist = e.Result as RenewStatusList;
            if( statuslist != null )
               {
               foreach( RenewStatusItem item in statuslist )
                  {
                  this.renewStatusList.Add( item );
                  }

               // Any non-null result, even one holding only failures, is reported as
               // RenewAttempted.
               this.OperationState = OpState.RenewAttempted;
               }
            }
         finally
            {
            worker.DoWork -= DoRenewalsAsync;
            worker.RunWorkerCompleted -= DoRenewalsCompleted;
            worker.Dispose();
            worker = null;
            }
         }

      /// <summary>
      /// Does nothing while another check or renewal worker is still active; bManual travels to
      /// CheckRenewals as the worker argument.
      /// </summary>
      public void BeginCheckRenewals( bool bManual )
         {
         if( worker == null )
            {
            this.worker = new BackgroundWorker();
            this.worker.DoWork += CheckRenewalsAsync;
            this.worker.RunWorkerCompleted += CheckRenewalsCompleted;

            this.OperationState = OpState.CheckingPending;
            this.worker.RunWorkerAsync( bManual );
            }
         }

      /// <summary>
      /// Each string array in renewList is a serial number followed by text containing the host ID;
      /// the match against the cached groups happens on the worker thread.
      /// </summary>
      public void BeginDoRenewals( List<string[]> renewList )
         { 
          if( worker == null )
            {
            this.worker = new BackgroundWorker();
            }

         this.worker.DoWork += DoRenewalsAsync;
         this.worker.RunWorkerCompleted += DoRenewalsCompleted;

         this.OperationState = OpState.RenewPending;
         this.worker.RunWorkerAsync( renewList );
         }

      /// <summary>
      /// Asks the model for its refresh list and gets it back grouped by whatever key the model
      /// chooses; each group is later renewed with one web service call.
      /// </summary>
      private IEnumerable<IGrouping<object, RefreshInfo>> RenewActivationsQuery( )
         {
         RefreshList refreshlist = model.GetRefreshList();
         IEnumerable<IGrouping<object, RefreshInfo>> refreshgroups = model.GetSortedListOfRefreshableItems( refreshlist, false );

         return refreshgroups;
         }

		/// <summary>
		/// For each requested pair, picks the first cached group whose first item has exactly that
		/// serial number and a host ID contained in the second token. For example, {"123", "HOST-A,
		/// HOST-B"} matches serial 123 with host HOST-B. Unmatched pairs are dropped, and a
		/// repeated pair adds its group twice.
		/// </summary>
		public RenewStatusList RenewActivationsManually( List<string[]> activationsToBeRenewed )
         {
         List<IGrouping<object, RefreshInfo>> refreshlist = new List<IGrouping<object, RefreshInfo>>();

         foreach( string[] tokens in activationsToBeRenewed )
            {
			foreach( IGrouping<object, RefreshInfo> item in this.renewableActivations )
               {
               // Only the first item of a group is compared, so a group is selected or skipped as
               // a whole.
               RefreshInfo info = item.FirstOrDefault();
               if( tokens[0].Equals( info.RehostInfo.SerialNumber ) && tokens[1].Contains( info.RehostInfo.HostID ) )
                  {
                  refreshlist.Add( item );
                  break;
                  }
               }
            }

         RenewActivatonsDo( refreshlist );
         RenewStatusList statuslist = ProcessRenewResults( refreshlist, true );

         return statuslist;
         }

      /// <summary>
      /// Builds one status row per group from the group's first item. An empty RehostInfo.Error
      /// means success; any other error text is trimmed and shown as the failure message. The
      /// Manual flag is carried along so the completion handler can choose the next state.
      /// </summary>
      private RenewStatusList ProcessRenewResults( IEnumerable<IGrouping<object, RefreshInfo>> refreshGroups, bool bManual )
         {
         RenewStatusList statusList = new RenewStatusList(bManual);

         foreach( IGrouping<object, RefreshInfo> group in refreshGroups )
            {
            RefreshInfo info = group.FirstOrDefault();

            RenewStatusItem status;
            if( string.IsNullOrEmpty( info.RehostInfo.Error ) )
               {
               string value;
               // If the expiration date did not move, the renewal is reported as a new product
               // version. Otherwise the new expiration date is shown as a short date, or as the
               // default DateTime when it has no value.
               if( info.ExpirationDate == info.RehostInfo.Expiration )
                  {
                  value = ANStrings.NewVersion + info.ProductVersion;
                  }
               else
                  {
                  value = ANStrings.NewExpirationDate + info.ExpirationDate.GetValueOrDefault().ToShortDateString();
                  }
               status = new RenewStatusItem( info.RehostInfo.ProductName, info.RehostInfo.SerialNumber, info.RehostInfo.HostID,
                  value, RenewStatusItem.StatusValue.RenewalSucceeded );
               }
            else
               {
               status = new RenewStatusItem( info.RehostInfo.ProductName, info.RehostInfo.SerialNumber, info.RehostInfo.HostID,
                  info.RehostInfo.Error.Trim(), RenewStatusItem.StatusValue.RenewalFailed );
               }

            statusList.Add( status );
            }

         return statusList;
         }

      /// <summary>
      /// For each group, copies its items into a RefreshList, gives each item a new rehost code and
      /// sends the whole group to the activation web service in one call.
      /// </summary>
      private void RenewActivatonsDo(IEnumerable<IGrouping<object, RefreshInfo>> refreshGroups)
         {
         if (refreshGroups.Count() > 0)
            {
            foreach (IGrouping<object, RefreshInfo> group in refreshGroups)
               {
               List<RefreshInfo> groupAsList = group.ToList();
               RefreshList refreshGroup = new RefreshList();

               refreshGroup.AddRange(groupAsList);

               //We need to generate a new rehost code, be it for auto-renew or manual renewal, for each activation being refreshed...
               foreach (RefreshInfo refreshInfo in refreshGroup)
                  {
                  refreshInfo.RehostInfo.GenerateRehostCode();
                  }

               string refreshViaActivationWSResult = this.model.RefreshViaActivationWS(refreshGroup);

               //Attempted an activation WS refresh, if it claims to have succeeded on the server side then
               //we need to check each individual activation's status, and log the successful ones to AUD datastore


               if (string.IsNullOrEmpty(refreshViaActivationWSResult))
                  {
                  foreach (RefreshInfo refreshItem in refreshGroup)
                     {
                     if (string.IsNullOrEmpty(refreshItem.RehostInfo.Error))
                        {
                        try
                           {
                           refreshItem.LogAuditSuccess();
                           }
                        catch (Exception ex)
                           {
                           // Do not want the exception to interrupt the main thread.
                           ExceptionManager.SwallowException(ex);
                           }
                        }
                     }  //end foreach
                  }  //end if (refreshViaActivationWSResult == "")
               } //end  foreach (IGrouping<object, RefreshInfo> group in refreshGroups)
            } //end if
         }
      }  //end public class RenewQuery

   /// <summary>
   /// Binding converter that turns an OperationState into a column width in pixels, with the column
   /// named by the ConverterParameter as a ListViewColumns member name. Only the checkbox column
   /// (30 while RenewalsToAttempt) and the status column (80 while RenewAttempted) ever get a
   /// width. Every other column and state gives 0, hiding it.
   /// </summary>
   public class ColumnWidthConverter : System.Windows.Data.IValueConverter
      {
      public object Convert(
          object value,
          Type targetType,
          object parameter,
          System.Globalization.CultureInfo culture)
	      {
	      int width;

	      //values gets called once for each column (cbox, name, serial no, etc) - for some reason only seems
	      //to get called first value as a target type for dblWidth - so we must catch the event that it is
	      //not a dbl and return something so it doesn't throw a conversion cast exception
	      if (targetType != typeof(double))
	         {
	         return System.Windows.DependencyProperty.UnsetValue;
	         }
	      else
	         {
	         //Get which column - note this method mirrors the enum values in the RenewQuery class
	         RenewQuery.ListViewColumns col = ((RenewQuery.ListViewColumns)Enum.Parse(typeof(RenewQuery.ListViewColumns), parameter.ToString()));

	         // By here the parameter has been parsed by name, so a name outside ListViewColumns
	         // throws ArgumentException; value must be a boxed OpState for the casts below.
	         width = 0;  //default width of 0, so by default of all the cols, they are 0 width

	         //Only the cbox and status cols are alterable; all the other cols are set to 0 width
	         switch (col)
		         {
		         case RenewQuery.ListViewColumns.CheckBoxCol:
			         //get value as OpState
			         RenewQuery.OpState opState = (RenewQuery.OpState) value;
			         if (opState == RenewQuery.OpState.RenewalsToAttempt)
			            {
			            width = 30;  //final column width being returned, passing through binding to xaml, need pixels only.
			            }
			         break;

		         case RenewQuery.ListViewColumns.StatusCol:
			         //Status col must be visible...
			         RenewQuery.OpState opStatusState = (RenewQuery.OpState)value;
			         if (opStatusState == RenewQuery.OpState.RenewAttempted)
			            {
			            width = 80;  //final column width being returned, passing through binding to xaml, need pixels only.
			            }
			         break;
		         }
	         }
	         return width;
	      }

      public object ConvertBack(
         object value,
         Type targetType,
         object parameter,
         System.Globalization.CultureInfo culture)
	      {
	      // Conversion is one-way only.
	      throw new NotSupportedException();
	      }
      }
   }
