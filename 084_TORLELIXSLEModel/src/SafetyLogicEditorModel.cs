using TORLELIX.ModelInterface;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.SafetyLogicValidator;

namespace TORLELIX.SLE.Model
{
   public class SafetyLogicEditorModel : SafetyLogicEditorModelBase, ISafetyLogicEditorModel
   {
      #region Private Fields

      #region Data For Configure Files
      /// <summary>
      /// The IO configuration is created when the model is constructed with a fixed argument of 22,
      /// unlike the other files, which take their sizes from device metadata.
      /// </summary>
      private IIOConfiguration ioConfig_ = new IOConfiguration(22);
      #endregion Data For Configure Files

      private IApplicationConfigPart1 appConfigPart1_;
      private IApplicationConfigPart2 appConfigPart2_;
      private ISafetyConfigExtraData extraData_;

      #endregion Private Fields

      #region Constructors
      /// <summary>
      /// Initializes a new instance of the <see cref="SafetyLogicEditorModel"/> class.
      /// </summary>
      public SafetyLogicEditorModel()
      {
         // Register to configuration changed event.
         if (GSRActiveDeviceConfig != null)
         {
            // Subscribed before the file list is built, so the handler may run before all files
            // are registered if the event fires during construction.
            GSRActiveDeviceConfig.ConfigurationChanged += GSRActiveDeviceConfig_ConfigurationChanged;
         }

         // Virtual call from the constructor: derived overrides run before the derived constructor
         // bodies, although their field initializers have already run.
         InitializeSafetyFileList();

         if (GSRBuildMgr != null)
         {
             // Once subscribed, a build validates this model until CleanUp is called.
             GSRBuildMgr.BuildEvent += BuildManager_BuildEvent;
         }
      }

      #endregion Constructors

      #region Public Properties
      /// <summary>
      /// Gets the application config part1 object.
      /// Make sure you need to set the instance count of SMF, LLA in care of  device type change.
      /// </summary>
      public IApplicationConfigPart1 AppConfigPart1
      {
         get
         {
            if (appConfigPart1_ == null)
            {
               // Sized from the metadata active on first access and never rebuilt, so a device
               // type change needs a new model.
               appConfigPart1_ = new ApplicationConfigPart1(ActiveMetaData.SMFMaxInstanceCount,
                                                            ActiveMetaData.LLAMaxInstanceCount);
            }
            return appConfigPart1_;
         }

      }

      /// <summary>
      /// Gets the application config part2 object.
      /// Make sure you need to set the instance count of LLB, SOF in care of  device type change.
      /// </summary>
      public IApplicationConfigPart2 AppConfigPart2
      {
         get
         {
            if (appConfigPart2_ == null)
            {
               // The SOF maximum instance count is passed for both the second and third arguments.
               appConfigPart2_ = new ApplicationConfigPart2(ActiveMetaData.LLBMaxInstanceCount, 
                                                            ActiveMetaData.SOFMaxInstanceCount,
                                                            ActiveMetaData.SOFMaxInstanceCount);
            }
            return appConfigPart2_;
         }

      }

      /// <summary>
      /// Gets the IO configuration object.
      /// </summary>
      public IIOConfiguration IOConfig
      {
         get { return ioConfig_; }
      }

      public virtual ISafetyConfigExtraData ExtraData
      {
         get
         {
            if (extraData_ == null)
            {
               // The extra data is built and initialized before it is stored, so a failure in
               // Initialize leaves the field null and the next access tries again.
               var newExtraData = new SafetyConfigExtraData(ActiveMetaData.SMFMaxInstanceCount, ActiveMetaData.LLAMaxInstanceCount, ActiveMetaData.LLBMaxInstanceCount, ActiveMetaData.SOFMaxInstanceCount);
               newExtraData.Initialize();
               extraData_ = newExtraData;
            }
            return extraData_;
         }
      }
      #endregion Public Properties

      protected override ILogicValidator GetLogicValidator()
      {
         return new LogicValidator();
      }

      protected virtual void InitializeSafetyFileList()
      {
         // initialize safety config file list for load/save/clear operation
         SafetyConfigFiles.Add(IOConfig);
         // Reading these properties creates the lazily built configs; they need active metadata at
         // construction time.
         SafetyConfigFiles.Add(AppConfigPart1);
         SafetyConfigFiles.Add(AppConfigPart2);
         SafetyConfigFiles.Add(ExtraData);
      }
   }
}
