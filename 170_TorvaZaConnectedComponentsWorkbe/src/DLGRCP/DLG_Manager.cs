/*
 * Specializes the shared manager for data logs. It fixes the version written into the binary file
 * header at 1.0, names the download file Micro800DlgCfg and the XML file DlgCfg.xml, sends compile
 * status to the data-log flag, and lists the variable names its sets reference. Only the
 * two-argument constructor loads the XML config and registers with VarRefMonitor.
 */
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.CCWShellUtilities;
using SELDALOR.RunModeDownload.VariableMarker;
using System.Collections.Generic;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP
{
    public class DLG_Manager : DLGRCP_Manager
    {
        private const uint DLG_MAJOR_VERSION = 0x01;
        private const uint DLG_MINOR_VERSION = 0x00;

        /// <summary>
        /// The version is set before loading, and loading happens before registration. If
        /// DlgCfg.xml is missing, GetFromXMLFile returns false (ignored here) and the passed config
        /// stays in place.
        /// </summary>
        public DLG_Manager(DLGRCP_Config datalogConfig, string productFamily)
            : base(datalogConfig, productFamily, new CRCModules(), null)
        {
            //Get the version from the class const file
            VAFileMajorVersion = DLG_MAJOR_VERSION;
            VAFileMinorVersion = DLG_MINOR_VERSION;

            // Read from the XML file
            GetFromXMLFile(null);
            //register the var consumption
            VarRefMonitor.Instance.Register(this);
        }

        /// <summary>
        /// Neither reads XML nor registers with VarRefMonitor, so the caller must do both. Passing
        /// null shell utilities falls back to the singleton service.
        /// </summary>
        public DLG_Manager(DLGRCP_Config datalogCfg, string productFamily, ICRCModules crcModules,
            ICCWShellUtilities ccwShellUtils)
            : base(datalogCfg, productFamily, crcModules, ccwShellUtils)
        {
            //Get the version from the class const file
            VAFileMajorVersion = DLG_MAJOR_VERSION;
            VAFileMinorVersion = DLG_MINOR_VERSION;
        }
        /// <summary>
        /// DownloadFile places this name under the project path, then the product family (or
        /// Micro800), then "To Download".
        /// </summary>
        protected override string VA_FILE
        {
            get
            {
                return "Micro800DlgCfg";
            }
        }

        public override string DATA_XML_FILE
        {
            get
            {
                return "DlgCfg.xml";
            }
        }

        /// <summary>
        /// Set compile status
        /// </summary>
        /// <param name="bPassed">Compile status</param>
        public override void SetCompileStatus(bool bPassed)
        {
            Micro800Utility.SetDatalogCompileStatus(bPassed);
        }
        /// <summary>
        /// Get or Set controller datalog config
        /// </summary>
        public DLGRCP_Config DatalogConfig
        {
            get { return DataConfig; }
            set { DataConfig = value; }
        }

        public override IEnumerable<string> GetReferencedVariableName()
        {
            if (DatalogConfig == null || DatalogConfig.DLGRCP_Set == null)
            {
                return new List<string>();
            }

            // SelectMany is deferred, so the names reflect the config when enumerated. Names
            // repeated across sets are kept.
            return DatalogConfig.DLGRCP_Set.SelectMany(dlgSet => dlgSet.DLGRCP_VarVA, (dlgSet, dlgVar) => dlgVar.Name);
        }
    }
}
