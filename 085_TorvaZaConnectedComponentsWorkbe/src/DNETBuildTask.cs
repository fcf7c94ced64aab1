namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
    using SELDALOR.Micro800.Globalization;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    /// <summary>
    /// DNET Build Task
    /// </summary>
    [Export(typeof(ICCWBuildTask))]
    public class DNETBuildTask : Micro800BuildTask
    {
        /// <summary>
        /// Major revision of the DeviceNet 2080-DNET20 module.
        /// The module revision is encoded as major * 256 + minor.
        /// </summary>
        const ushort DNETMajorRev = 2;

        /// <summary>
        /// Revision unit
        /// </summary>
        const ushort RevisionUnit = 256;


        /// <summary>
        /// DNET explicit function block name
        /// </summary>
        const string EXPLICITUDFBName = @"RA_DNET_EXPLICIT";


        /// <summary>
        /// CIP object for Universal Port
        /// </summary>
        private UniversalPortConfig universalPortConfig;

        /// <summary>
        /// DNET Build Task
        /// </summary>
        public DNETBuildTask()
        {
            // The Universal Port configuration is read once, when the task is constructed, so
            // later configuration changes are not seen by this instance.
            this.InitializeUniversalPortObject();
        }

        /// <summary>
        /// Initialize Universal Port Object
        /// </summary>
        public void InitializeUniversalPortObject()
        {
            this.universalPortConfig = this.GetUniversalPortConfig();
        }

        /// <summary>
        /// Get Universal Port Configuration
        /// </summary>
        /// <returns>Universal Port Configuration object</returns>
        public virtual UniversalPortConfig GetUniversalPortConfig()
        {
            // Virtual so a derived class can supply the configuration; null means no Universal
            // Port object and the task reports nothing.
            return BuildTaskHelper.GetCIPObject(SuperTDBConstants.GUID_UPConfig) as UniversalPortConfig;
        }

        /// <summary>
        /// On execution of DNET build task
        /// </summary>
        /// <returns>List of build errors</returns>
        public override List<Micro800BuildError> Execute()
        {
            List<Micro800BuildError> micro800Errors = new List<Micro800BuildError>();

            // Only a configuration containing a revision-2 DNET20 module is checked; otherwise no
            // errors are returned.
            if (!this.IsDNETRev2Config())
            {
                return micro800Errors;
            }

            // Stored upper case so the name is compared in one case when programs are searched for
            // the function block.
            this.ExplicitUDFBName = new List<string>() { DNETBuildTask.EXPLICITUDFBName.ToUpper() };

            List<string> programNameList = new List<string>();         

            if (!this.IsExplicitUDFBConfig(programNameList))
            {
                return micro800Errors;
            }

            if (!programNameList.Any())
            {
                return micro800Errors;
            }

            // One error per program that uses the explicit function block, naming that program.
            micro800Errors.AddRange(programNameList.Select(programName => new Micro800BuildError()
            {
                Type=CCWBuildErrorType.Error,
                FeatureCategory = SuperTDBConstants.CAT_UPInstance,
                Description = string.Format(PresentationAndUIRes.DNETExplictFuntionBlockUsedErrorMessage,programName)
            }));
            return micro800Errors;
        }

        /// <summary>
        /// Check DNET is :DNET Rev 2.xx
        /// </summary>
        /// <returns>true: the config is dnet V2</returns>
        private bool IsDNETRev2Config()
        {
            if (this.universalPortConfig != null)
            {
                //check port which have dnet20 module configured
                int PortNumber = this.universalPortConfig.NumberOfUniversalPort;
                UPModuleConfig upModuleConfig = null;
                // Modules is indexed up to NumberOfUniversalPort, so that count must not exceed
                // the number of module entries.
                for (int i = 0; i < PortNumber; i++)
                {
                    upModuleConfig = this.universalPortConfig.Modules[i];
                    if (upModuleConfig.VendorID == PPICDConstants.VendorID_RA
                        && upModuleConfig.ModuleID == PPICDConstants.UPM_2080_DNET20_PysicalID
                        && this.GetModuleMajorRev(upModuleConfig) == DNETBuildTask.DNETMajorRev)
                    {
                        //found dnet rev 2.xx in config
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Get the Major Revision in Module Config, from module version to revision number
        /// </summary>
        /// <param name="upModuleConfig">Module Config</param>
        /// <returns>Major Revision infomation</returns>
        private ushort GetModuleMajorRev(UPModuleConfig upModuleConfig)
        {
            // Integer division drops the minor part, e.g. revision 524 = 2 * 256 + 12 gives major
            // revision 2.
            return (ushort)(upModuleConfig.Revision / DNETBuildTask.RevisionUnit);//strip Revison minor version.ex: 2.012->2.0
        }
    }
}
