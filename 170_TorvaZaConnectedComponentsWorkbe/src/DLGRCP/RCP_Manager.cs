/*
 * Specializes the shared manager for recipes. It fixes the binary file header version at 1.0,
 * names the download file Micro800RcpCfg and the XML file RcpCfg.xml, sends compile status to the
 * recipe flag, and lists the variable names its sets reference. Only the two-argument constructor
 * loads the XML config and registers with VarRefMonitor.
 */
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.CCWShellUtilities;
using SELDALOR.RunModeDownload.VariableMarker;
using System.Collections.Generic;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP
{
    public class RCP_Manager : DLGRCP_Manager
    {
        private const uint RCP_MAJOR_VERSION = 0x01;
        private const uint RCP_MINOR_VERSION = 0x00;

        /// <summary>
        /// Versions are set before loading, and loading happens before registration. If RcpCfg.xml
        /// is missing, GetFromXMLFile returns false (ignored here) and recipeConfig stays as the
        /// config.
        /// </summary>
        public RCP_Manager(DLGRCP_Config recipeConfig, string productFamily)
            : base(recipeConfig, productFamily, new CRCModules(), null)
        {
            //Get the version from the class const file
            VAFileMajorVersion = RCP_MAJOR_VERSION;
            VAFileMinorVersion = RCP_MINOR_VERSION;

            // Read from the XML file
            GetFromXMLFile(null);

            //register the var consumption
            VarRefMonitor.Instance.Register(this);
        }

        /// <summary>
        /// Skips XML loading and VarRefMonitor registration, which are left to the caller. Null
        /// shell utilities fall back to the singleton service.
        /// </summary>
        public RCP_Manager(DLGRCP_Config recipeCfg, string productFamily, ICRCModules crcModules,
            ICCWShellUtilities ccwShellUtils)
            : base(recipeCfg, productFamily, crcModules, ccwShellUtils)
        {
            //Get the version from the class const file
            VAFileMajorVersion = RCP_MAJOR_VERSION;
            VAFileMinorVersion = RCP_MINOR_VERSION;
        }

        protected override string VA_FILE
        {
            get
            {
                return "Micro800RcpCfg";
            }
        }

        /// <summary>
        /// XMLConfigFile joins this name to the project path unless an explicit path has been set.
        /// </summary>
        public override string DATA_XML_FILE
        {
            get
            {
                return "RcpCfg.xml";
            }
        }

        /// <summary>
        /// Set compile status
        /// </summary>
        /// <param name="bPassed">Compile status</param>
        public override void SetCompileStatus(bool bPassed)
        {
            Micro800Utility.SetRecipeCompileStatus(bPassed);
        }
        /// <summary>
        /// Get or Set controller recipe config
        /// </summary>
        public DLGRCP_Config RecipeConfig
        {
            get { return DataConfig; }
            set { DataConfig = value; }
        }

        public override IEnumerable<string> GetReferencedVariableName()
        {
            if (RecipeConfig == null || RecipeConfig.DLGRCP_Set == null)
            {
                return new List<string>();
            }

            // The result is deferred and flattens sets in collection order. Duplicate names across
            // sets are kept.
            return RecipeConfig.DLGRCP_Set.SelectMany(rcpSet => rcpSet.DLGRCP_VarVA, (rcpSet, rcpVar) => rcpVar.Name);
        }
    }
}
