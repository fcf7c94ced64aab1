using ZalveLia.JALRITO.Control.Iec61131;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Linq;
using ZalveLia.Acf.Core.Authoring;

using ZalveLia.Acf.Control;
using ZalveLia.Acf.VsxBase.Project;
using ZalveLia.JALRITO.RMD.Vsx;
using ZalveLia.ObviFen.Control;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

using CCW = ZalveLia.JALRITO;
using ZalveLia.Acf;
using SELDALOR.Micro800Controller;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using SELDALOR.CCWShellUtilities;
using SELDALOR.Micro800Feature;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using ZalveLia.Acf.Control.Network;

namespace SELDALOR.Micro800CamLibrary
{
  /// <summary>
  /// Plug-in project library for Micro800 controllers: validates the target device, names I/O
  /// variables from wiring, switches online state before debugging and supplies the build
  /// configuration factory.
  /// </summary>
  public class Micro800CamLibrary : CcwLibrary, SELDALOR.RunModeDownload.VariableMarker.IVariableConsumer, SELDALOR.CatalogService.IDeviceCatalogCompatibility
  {
    // IVariableConsumer implementation
    public event SELDALOR.RunModeDownload.VariableMarker.VarRefChangedEventHandler VariableReferenceChanged
    {
      // Subscriptions are accepted and dropped, so handlers attached here are never called.
      add { }
      remove { }
    }

    /// <summary>
    /// Returns null when the shell utilities service is not registered, so callers must handle null
    /// as well as an empty sequence.
    /// </summary>
    public IEnumerable<string> GetReferencedVariableName()
    {
        ICCWShellUtilities shellUtilities = CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_CCWShellUtilities) as ICCWShellUtilities;
        
        if (shellUtilities == null)
        {
            return null;
        }
        // The Select is lazy, so the names must be read while the symbol table object is still
        // usable after this block disposes it.
        using (ISymbolTableUtils symbolTableUtils = shellUtilities.GetSymbolTableUtils())
        {
            return symbolTableUtils.GetSymbolTableVariable(SymbolTableClasses.All)
                .Select(variable => variable.Name);
        }
    }

        #region Fields

        [Obsolete]
    private Exception typeVersionException_;
        /// <summary>
        /// The version number of the VSX product. It should be the same as the plug-in version number.
        /// Shell uses VSX PackageID and this version number to get plug-in information on start-up; therefore, 
        /// even if as long as it has same PackageID, not matter this version number is greater or less than 
        /// previous one, Shell can find it out.
        /// However, VSX needs to know if it is later version number when opening a config file; therefore,
        /// Shell uses this version number to decide if it should show type/version converter.
        /// </summary>
        private string ccwSoftwareVersion = string.Empty;

        #endregion  Fields

        #region Constructors

        /// <summary>
        /// Registration here is paired with the unregistration in Dispose; an instance that is
        /// never disposed stays registered.
        /// </summary>
        public Micro800CamLibrary(IServiceProvider host) : base(host)
        {
            // register for  SelectOptions in Solution Browser
            CCWShellUtilities.Micro800Utility.RegisterToEventListener(this);
        }
        #endregion Constructors

        #region Properties
        public bool ProjectFileValid { get; set; }
        public string ValidateProjectMessage { get; set; }
        

        public string CCWSoftwareVersion
        { get { return ccwSoftwareVersion; } }

        #endregion  Properties


        #region public interface
        /// <summary>
        /// Interface method for checking whether the project is valid
        /// </summary>
        public bool ValidateProject(string ccwProductVersion, out string messageOnInvalid, out int validityFlag)
        {
            // The out values default to "valid"; validityFlag 0 means valid, 1 a type/version
            // exception, 2 a missing or unsupported device, 3 an invalid project file.
            messageOnInvalid = null;
            validityFlag = 0;
            bool validation = true;
            ccwSoftwareVersion = ccwProductVersion;

            // A stored type/version exception takes priority over the device and file checks and
            // is cleared once reported, so the next call runs the other checks.
            if (TypeVersionException != null && TypeVersionException is CCWTypeVersionException)
            {
                validityFlag = 1;
                if (TypeVersionException is CCWTypeVersionException)
                {
                    messageOnInvalid = ValidateProjectMessage;
                }
                TypeVersionException = null;
                return false;
            }

            // A null product ID and an ID that fails validation give the same flag and message.
            if (SuperTDB.Instance.ProductID == null)
            {
                validation = false;
                validityFlag = 2;
                messageOnInvalid = GeneralUtilitesRes.GeneralUtilitiesInvalidDevice;
            }
            else if (!SuperTDB.Instance.ValidateProductID(SuperTDB.Instance.ProductID.UniqueKey))
            {   //--Unsupported device.
                validation = false;
                validityFlag = 2;
                messageOnInvalid = GeneralUtilitesRes.GeneralUtilitiesInvalidDevice;
            }
            else if (ProjectFileValid == false)
            {
                validation = false;
                validityFlag = 3;
              messageOnInvalid = ValidateProjectMessage;
            }
            // The message is consumed by this call whether or not the project was valid.
            ValidateProjectMessage = null;
            return validation;
        }

        /// <summary>
        /// Whenever an exception is caught in a Micro800 project, we don't want to fail the entire loading because a few device properties are missing/invalid. 
        /// Therefore, we save this info in the project and surface exception in the generate library report
        /// </summary>
        public System.Exception TypeVersionException
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                //NOTE: It is interlocked because it is written by the read thread. In .NET Framework prior to version 2.0, use MemoryBarrier or VolatileRead.
                Exception returnValue = null;
                // Reads through Interlocked because another thread writes this field; exchanging
                // into a local leaves the field unchanged.
                System.Threading.Interlocked.Exchange<System.Exception>(ref returnValue, typeVersionException_);
                return returnValue;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                System.Threading.Interlocked.Exchange<System.Exception>(ref typeVersionException_, value);
            }
        }
        #endregion public interface


        #region overrides
        /// <summary>
        /// Builds names such as "_IO_P2_DI_05" for "%IX102.0.5": complex 102 gives P2, type D for
        /// non-W data, direction I, channel 5 padded to two digits.
        /// </summary>
        public override string MakeNameFromWiringProtocol(string wiring)
        {
            //NOTE: AB11 variables prefixed with an _ for IO. IEC does not allow identifiers to start with _
            Isa5DirectVariable.ValidateWiringProtocol(wiring);

            Match match = NamingRegex.Match(wiring);
            // Regex.Match never returns null, so a non-matching wiring string reaches the group
            // reads with empty values.
            if (match == null)
            {
                throw new ArgumentException("Invalid ZalveLia 5 wiring", "wiring");
            }

            string complex = match.Groups["Complex"].Value;
            // Addresses without the complex part use the base naming.
            if (string.IsNullOrEmpty(complex))
            {
                return base.MakeNameFromWiringProtocol(wiring);
            }

            int location = Utility.IntParse(complex);
            // Anything but I, including Q, maps to direction O.
            string direction = match.Groups["Direction"].Value == "I" ? "I" : "O";
            string format = match.Groups["DataType"].Value;
            int word = Utility.IntParse(match.Groups["Channel"].Value);
            string type = format == "W" ? "A" : "D";
            string memory;
            // Locations below 100 map to EM, 100-199 to P with 100 subtracted, 200 and above to X
            // with 200 subtracted; for example 203 gives X3.
            if (location < 100)
            {
                memory = "EM";
            }
            else if (location < 200)
            {
                memory = string.Format("P{0}", location - 100);
            }
            else
            {
                memory = string.Format("X{0}", location - 200);
            }

            string controlValue = string.Empty;
            int location2 = -1;
            // Expansion status/control variables start at location 201 and take their suffix and
            // number from the expansion device instead of type and channel.
            if ((location >= 201) && ExpansionIODevice.IsExpansionStatusOrControlVariable(location - 200, word, ref controlValue, ref location2, direction))
            {
                var locationValue = location2;
                return string.Format("_IO_{0}_{1}_{2,2:00}", memory, controlValue, locationValue);
            }
            return string.Format("_IO_{0}_{1}{2}_{3,2:00}", memory, type, direction, word);
        }

        #endregion overrides //// MakeNameFromWiringProtocol()

        /// <summary>
        /// Returns the first open Micro800 project whose library is exactly this type, or null;
        /// subclasses do not match.
        /// </summary>
        public static Micro800CamLibrary GetMicro800Document()
    {
      Micro800CamLibrary result = null;
      var projs = CCWShellUtilities.Micro800Utility.GetMicro800Projects();
      
      foreach (IAcfProject prj in projs)
      {
        if (prj.CamProject?.GetType() == typeof(Micro800CamLibrary))
        {
          result = prj.CamProject as Micro800CamLibrary;
          break;
        }
      }

      return result;
    }

    /// <summary>
    /// The start of the project's controller, once the project is loaded: the controller that
    /// the project's target names (with the configuration's name as its user name, kept beside the
    /// project) becomes the workbench's device information, the shell utilities serve the controller's
    /// transfers, the workbench's module keeper serves the I/O framework, and the controller's features join the feature matrix service, where
    /// they follow the connected controller.
    /// </summary>
    protected override void CustomizeFeatureMatrix()
    {
      base.CustomizeFeatureMatrix();
      CCWSingleton.Instance.AddServiceProvider(CCWSingleton.Provider_CCWShellUtilities, SELDALOR.CCWShellUtilities.CCWShellUtilities.Instance);
      CCWSingleton.Instance.AddServiceProvider(CCWSingleton.Provider_IOModuleKeeper, ModuleKeeper.Instance);
      SELDALOR.IOFramework.IOModuleManagerCreator.CreateIOModuleManager(ModuleKeeper.Instance);
      IAcfDeviceInfo target = DeviceInfos.First();
      string user = GetCollectionsItems<ZalveLia.Acf.Control.Iec61131.IAcfConfiguration>().First().Name;
      CIPProductID controller = SuperTDB.CIPProductIDFromTargetName(target.Name);
      SuperTDB.Instance.Initialize(controller);
      if (controller == null)
        return; // not a controller of the database: ValidateProject refuses the project
      DeviceInfo.Instance.Initialize(controller, user, Path.Combine(_fileInfo.DirectoryName, user));

      var matrix = (ZalveLia.Acf.Core.Rights.IAcfFeatureMatrix)GetService(typeof(ZalveLia.Acf.Core.Rights.SAcfFeatureMatrix));
      SELDALOR.FeatureMatrix.ICcwFeatureMatrixService features = new SELDALOR.FeatureMatrix.FeatureMatrixPackage().CcwFeatureMatrixService;
      foreach (SELDALOR.FeatureMatrix.ICcwFeature feature in new SELDALOR.FeatureMatrix.ICcwFeature[] { new IoLockFeature(matrix, this, target),
          new RmdFeature(DeviceInfo.Instance, matrix), new RmdModeFeature(DeviceInfo.Instance, matrix), new LaptopFromMarsFeature(matrix) })
      {
        features.Unregister(feature.FeatureName);
        features.Register(feature);
      }
    }

    #region Cam/Device Online/Offline behavior

    protected override void OnBeforeDebugLaunchCore()
    {
      // A real controller target goes online for debugging, while the embedded emulator target is
      // taken offline first.
      if (!ConnectedController.Instance.IsOnline && ConnectedController.Instance.CurrentConfigSolutionTarget == ConfigSolutionsTarget.Online)
      {
        ConnectedController.Instance.GoOnline(UserAction.Debug);
      }
      else if (ConnectedController.Instance.CurrentConfigSolutionTarget == ConfigSolutionsTarget.Simulation && ConnectedController.Instance.IsOnline == true)
      {
        ConnectedController.Instance.GoOffline();
      }
    }

    #endregion // Cam/Device Online/Offline behavior

    #region Disposable Pattern

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        CCWShellUtilities.Micro800Utility.UnregisterFromEventListener(this);
      }
      base.Dispose(disposing);
    }

    protected override void SaveProject(FileInfo projectFile, bool isChangeFile)
    {
      // Listeners are notified before the base class writes the file.
      NotifyPropertyChanged("Micro800CamLibrary.SaveProject");
      base.SaveProject(projectFile, isChangeFile);
    }

    #endregion  Disposable Pattern

    #region SC/Shell Factories

    protected override object GetServiceCustomCore(Type serviceType)
    {
      // Only the configuration factory is handled here; every other service type falls through to
      // the base.
      if (serviceType == typeof(IAcfFactory<ProjectConfiguration, BuildableProjectConfiguration>))
      {
        return GetFactory();
      }

      return base.GetServiceCustomCore(serviceType);
    }

    private IAcfFactory<ProjectConfiguration, BuildableProjectConfiguration> _factory;

    private IAcfFactory<ProjectConfiguration, BuildableProjectConfiguration> GetFactory()
    {
      // Created once and reused; this lazy creation has no lock.
      return _factory ?? (_factory = new Micro800Factory());
    }
    #endregion // SC/Shell Factories

    #region INameablePart

    /// <summary>
    /// Matches e.g. "%QW1.0.3" or "%IX102.0.5"; the Complex group with its trailing dot is
    /// optional.
    /// </summary>
    private static readonly Regex NamingRegex = new Regex(@"\A%(?<Direction>I|Q)(?<DataType>[A-Z])(?:(?<Complex>\d+)\.)?(?<Simple>\d+)\.(?<Channel>\d+)\z");

    #endregion // INameablePart
  }
}
