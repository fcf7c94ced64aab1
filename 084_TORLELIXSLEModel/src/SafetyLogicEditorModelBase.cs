using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.SafetyLogicValidator;
using TORLELIX.Utility;
using TORLELIX.SLE.Globalization;
using TORLELIX.ServicesProvider;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.SLE.Model
{
   /// <summary>
   /// safety logic editor data model base
   /// 1 encapsulate the common processing between SLE data model objects
   /// 2 implement common function between SLE data model objects like GSR service getter, error task serivce getter
   /// 3 low-level data model member
   /// </summary>
   public abstract class SafetyLogicEditorModelBase : ISafetyLogicEditorModelBase
   {
      #region Private Fields

      private static GSRLogger logger_;

      #region Low Level Data Might be split Into sub data provider
      /// <summary>
      /// Every entry is loaded, saved and cleared in insertion order, so the order subclasses add
      /// files in is the order the files are processed in.
      /// </summary>
      private List<ISafetyLogicEditorFileConfig> safetyConfigFiles_ = new List<ISafetyLogicEditorFileConfig>();
      #endregion

      #endregion

      #region Constructor
      protected SafetyLogicEditorModelBase()
      {

      }
      #endregion

      #region Protected Properties
      /// <summary>
      /// Get logger from GSR Logger
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      protected static GSRLogger Logger
      {
         get
         {
            if (logger_ == null)
            {
               // Resolved once and cached; the declaring type is this base class, so every derived
               // model logs under the same logger.
               logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            }

            return logger_;
         }
      }

      /// <summary>
      /// Get GSR data management services.
      /// </summary>
      protected static IDeviceDataManager GSRDataMgr
      {
         get
         {
            // Looked up on every access rather than cached, so callers get whatever the services
            // provider holds at that moment and may get null.
            return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
         }
      }

      /// <summary>
      /// Get GSR build task management services.
      /// </summary>
      protected static IBuildTaskManager GSRBuildMgr
      {
         get
         {
            return GsrServicesProvider.Instance.GetServiceProvider(typeof(IBuildTaskManager)) as IBuildTaskManager;
         }
      }

      /// <summary>
      /// Access to IErrorTaskService of the GSR Package, which was used to add build errors.
      /// </summary>
      protected static IErrorTaskService ErrorTaskService
      {
         get
         {
            return GsrServicesProvider.Instance.GetServiceProvider(typeof(IErrorTaskService)) as IErrorTaskService;
         }
      }
      /// <summary>
      /// Get Active Device Configuration.
      /// </summary>
      protected static IDeviceConfiguration GSRActiveDeviceConfig
      {
         get
         {
            // The getter is read twice here, so each access performs a fresh service lookup.
            if (GSRDataMgr != null)
            {
               // Get the active device from device data manager
               return GSRDataMgr.ActiveDeviceConfiguration;
            }

            return null;
         }
      }

      #endregion

      #region Public Properties

      /// <summary>
      /// Get Active Device MetaData.
      /// </summary>
      public static IDeviceMetaData ActiveMetaData
      {
         get
         {
            // Returns null when the data manager service is not available; the lazy config getters
            // in derived models dereference this result without a check.
            if (GSRDataMgr != null)
            {
               // Get the active device from device data manager
               return GSRDataMgr.ActiveDeviceMetaData;
            }

            return null;
         }
      }

      public List<ISafetyLogicEditorFileConfig> SafetyConfigFiles
      {
         get { return safetyConfigFiles_; }
      }

      /// <summary>
      /// Event will be triggered when device configuration has been changed.
      /// </summary>
      public event EventHandler<EventArgs> SafetyConfigDataChanged;

      #region SLEDirtyChanged
      /// <summary>
      /// IsSLEDirty changed event.
      /// </summary>
      public event EventHandler<BoolEventArgs> SLEDirtyChanged;
      private void OnSLEDirtyChanged(object sender, BoolEventArgs args)
      {
         if (SLEDirtyChanged != null)
         {
            // The sender is always this model, whatever sender the caller passed.
            SLEDirtyChanged(this, args);
         }
      }

      private bool isSLEDirty_;
      /// <summary>
      /// IsSLEDirty changed event.
      /// </summary>
      public bool IsSLEDirty
      {
        get
        {
           return isSLEDirty_;
        }
        set
        {
           // Raising only on a real change keeps listeners from seeing repeated events when the
           // same value is assigned again.
           if (isSLEDirty_ != value)
           {
              isSLEDirty_ = value;
              OnSLEDirtyChanged(this, new BoolEventArgs(value));
           }
        }
        
      }
      #endregion

      #endregion

      #region Protected Methods
      /// <summary>
      /// Send config data changed notificaiton to the outside listener
      /// </summary>
      public virtual void RaiseConfigDataChangeEvent()
      {
         if (SafetyConfigDataChanged != null)
         {
            // Listeners receive null rather than EventArgs.Empty, so handlers must not read the
            // argument.
            SafetyConfigDataChanged(this, null);
         }
      }
      public void CleanUp()
      {
         // Unregister configuration changed event.
         if (GSRActiveDeviceConfig != null)
         {
            // Unsubscribes from the device configuration active now; if the active device changed
            // since construction, the handler stays attached to the old one.
            GSRActiveDeviceConfig.ConfigurationChanged -= GSRActiveDeviceConfig_ConfigurationChanged;
         }

         if (GSRBuildMgr != null)
         {
             GSRBuildMgr.BuildEvent -= BuildManager_BuildEvent;
         }
      } 
      /// <summary>
      /// Loads the safety config files.
      /// </summary>
      public void LoadSafetyConfigFiles()
      {
         // Any exception from one file stops the loop, leaving later files not loaded.
         foreach (ISafetyLogicEditorFileConfig config in SafetyConfigFiles)
         {
            config.LoadFromCipFile();
         }
      }

      /// <summary>
      /// Saves the safety config files.
      /// </summary>
      public void SaveSafetyConfigFiles()
      {
         foreach (ISafetyLogicEditorFileConfig config in SafetyConfigFiles)
         {
            // Any exception from one file stops the loop, leaving later files not saved.
            config.SaveToCipFile();
         }
      }

      /// <summary>
      /// Clears the safety config files.
      /// </summary>
      public void ClearSafetyConfigFiles()
      {
         foreach (ISafetyLogicEditorFileConfig config in SafetyConfigFiles)
         {
            config.ClearConfigData();
         }
      }

      protected abstract ILogicValidator GetLogicValidator();

      /// <summary>
      /// Handles the ConfigurationChanged event of the GSRActiveDeviceConfig control.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
      protected void GSRActiveDeviceConfig_ConfigurationChanged(object sender, EventArgs e)
      {
         // reload all safety config files
         foreach (ISafetyLogicEditorFileConfig config in SafetyConfigFiles)
         {
            config.LoadFromCipFile();
         }

         // Notify safety logic editor form controller to refresh its UI.
         RaiseConfigDataChangeEvent();
         // A reload driven by the device counts as an unsaved change, so the dirty flag is set
         // even though nothing was edited.
         IsSLEDirty = true;
      }

      protected virtual List<ValidationError> Validate()
      {
         ILogicValidator validator = GetLogicValidator();
         if (validator == null)
         {
            Logger.Error("No validator found for this revision of sle model.");
            // A model revision without a validator fails the build handler instead of reporting
            // zero errors.
            throw new NotSupportedException("No validator found for this revision of sle model.");
         }

         return validator.Validate(this);
      }

      protected void BuildManager_BuildEvent(object sender, EventArgs e)
      {
         // Each build adds one error task per validation error; this method does not remove tasks
         // added by earlier builds.
         List<ValidationError> errors = Validate();
         if (errors != null)
         {
            foreach (ValidationError validationError in errors)
            {
               var errorTask = new SLEErrorTask();
               errorTask.Document = SafetyLogicEditorValidatorRes.SafetyEditorDocumentCaption;
               // Row and Column are copied as given, so the error list shows positions on the
               // validator's scale.
               errorTask.Line = validationError.Row;
               errorTask.Column = validationError.Column;
               errorTask.Priority = Microsoft.VisualStudio.Shell.TaskPriority.High;
               errorTask.Category = Microsoft.VisualStudio.Shell.TaskCategory.Misc;
               errorTask.ErrorCategory = Microsoft.VisualStudio.Shell.TaskErrorCategory.Error;
               errorTask.Text = validationError.Message;
               // Every task opens the same project file whatever its row and column.
               errorTask.Navigate += ErrorTask_Navigate;
               ErrorTaskService.AddErrorTask(errorTask, true);
            }
         }
      }

      private void ErrorTask_Navigate(object sender, EventArgs e)
      {
         var errorTask = sender as Microsoft.VisualStudio.Shell.ErrorTask;
         if (errorTask == null)
         {
            // Ignores senders that are not error tasks.
            return;
         }
         // open project persist file in safety logic editor.
         var projJson = System.IO.Path.Combine(GSRDataMgr.GSRProjectDirectory, GeneralRes.ProjectPersistFileName);
         // Relies on the data manager service being present; a null service throws here.
         ShellUtils.OpenLogicEditorWindow(projJson);
      }
      #endregion
   
   }
}
