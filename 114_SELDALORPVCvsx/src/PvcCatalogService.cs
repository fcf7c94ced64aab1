/*
 * Connects the PVc project type to a device catalog and help-about service. GetCatalogItems asks
 * the globally registered project-organizer service for its platforms and builds one catalog item
 * per platform. CreateFromCatalogItem finds or creates the solution project holding a PvcLibrary
 * through GetProjectToUse, then adds the device under that project's root node. A device found
 * online qualifies for upload only if its identity, read by a synchronous request in GetIdentity,
 * passes IsTerminalSupportUpload; CreateFromCommResponse then starts the upload, and
 * DoCreateFromCommResponse imports an uploaded .cha file, replacing an existing populated PVc
 * project after backing up the solution.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.VisualStudio.Shell;

using CCW = TorvaZa.ConnectedComponentsWorkbench;
using CCWUtilities=TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using ACF = ZalveLia.Acf;
using ACA = ZalveLia.Acf.Core.Authoring;

using VSXBaseUtility = ZalveLia.Acf.VsxBase.Utility;
using ACFVsx = ZalveLia.Acf.Vsx;
using PvcPrjOrgPackageInterface = JALROTIX.PVcPrjOrgPackage.Interfaces;
using PvcPrjOrgPackageEvents = JALROTIX.PVcPrjOrgPackage.Interfaces.Events;




namespace SELDALOR.PVC.vsx
{
	#region PvcCatalogService class
	internal class PvcCatalogService :
		SELDALOR.CatalogService.IDeviceCatalog,
		SELDALOR.CatalogService.IHelpAbout
	{
		/// <summary>
		/// These three fields are set once in the constructor and feed the single help-about entry.
		/// </summary>
		private string PvcCopyRight = string.Empty;
		private string PvcProductName = string.Empty;
		private Version PvcVersion;

		/// <summary>
		/// Holds exactly one entry, built in the constructor and returned as-is by
		/// GetHelpAboutInformation.
		/// </summary>
		private List<SELDALOR.CatalogService.IHelpAboutInformation> m_helpAboutInformation = new List<SELDALOR.CatalogService.IHelpAboutInformation>();

		public PvcCatalogService()
		{
            PvcCopyRight = "Copyright © 2019 Fenlevio Automation Technologies, Inc. All Rights Reserved.";
            PvcProductName = "PanelView Component DesignStation";
			// Null when the project-organizer service is not registered; that null is passed on
			// unchanged into the help-about entry.
			PvcVersion = GetPvcDesignStationVersion();
			SELDALOR.CatalogService.HelpAboutInformation helpAboutInfo = new SELDALOR.CatalogService.HelpAboutInformation(PvcProductName, PvcCopyRight, PvcVersion, null);
			m_helpAboutInformation.Add(helpAboutInfo);
		}

		private Version GetPvcDesignStationVersion()
		{
			// GetGlobalService combined with "as" yields null both when the service is missing and
			// when it has another type.
			PvcPrjOrgPackageInterface.IPVcPrjOrgService pvcPrjOrgService = Package.GetGlobalService(typeof(PvcPrjOrgPackageInterface.SPVcPrjOrgService)) as PvcPrjOrgPackageInterface.IPVcPrjOrgService;
			if (pvcPrjOrgService == null)
				return null;

			string pvcVersionNumber = string.Empty;
			pvcPrjOrgService.GetSoftwareVersion(out pvcVersionNumber);
			Version version;
			// Version.TryParse accepts two to four numeric parts, so "1.2.3.4.5" or an empty
			// string both fail here and fall through to the zero version.
			if (!Version.TryParse(pvcVersionNumber, out version))
			{
				//--- Most likely a problem with extracting the correct version number from the DLL as
				//    rare cases have shown that the version number can contain more than 4 period seperated numbers.
				//    So, for now, let's make sure a valid version number is returned to CCW.
				pvcVersionNumber = "0.0.0.0";
				version = Version.Parse(pvcVersionNumber);
			}

			return version;
		}

		#region IDeviceCatalog, requires ICcwCatalog
		public Type CamType
		{
			// CreateFromCatalogItem and GetProjectToUse compare against this type to pick matching
			// catalog items and projects.
			get { return typeof(PvcLibrary); }
		}

		public bool CanCreateFromCommResponse(LORLEVEX.Comm.CommConnection commResponseData)
		{
            Identity id = this.GetIdentity(commResponseData);
            // Short-circuiting keeps IsTerminalSupportUpload, which dereferences the identity,
            // from running when no identity could be read.
            return id != null && this.IsTerminalSupportUpload(id);
		}

		public void CreateFromCatalogItem(SELDALOR.CatalogService.IDeviceCatalogItem catalogItem)
		{
			// Items for other project types are ignored without any message.
			if (catalogItem.CamType != typeof(PvcLibrary))
				return;

			ACA.IAcfProject camProject = GetProjectToUse(catalogItem);
			if (camProject == null)
				return;

			ACA.IAcfTreeNode camProjectNode = camProject.FindTreeNode(camProject.CamProject);
            // If the project's root node already has a child, a PVc device is already present; the
            // message is shown and nothing is added, so a project holds at most one.
            if(camProjectNode.Nodes.Count > 0)
            {
                ZalveLia.Acf.VsxBase.Utility.VSMessageBox.Show(global::SELDALOR.PVC.Globalization.ShellAndIFRes.PvcOnlyOneProjectSupportedMessage);

                return;                
            }

			string capition = String.Empty;

			SELDALOR.PVC.vsx.Nodes.PvcNodeType tmpT = new SELDALOR.PVC.vsx.Nodes.PvcNodeType();
			// The caption of the node that was added comes back through the out parameter.
			Boolean c = tmpT.AddPvcViaCatalog(camProjectNode, catalogItem, out capition);

			ACA.IAcfTreeNode pvcHmiNode = null;
			if (c)
			{
				// After a successful add, the root's children are scanned: the method returns at
				// the first child that has children of its own, and otherwise remembers the child
				// whose caption matches the added one.
				foreach (ACA.IAcfTreeNode session in camProjectNode.Nodes)
				{
					if (session.Nodes.Count > 0)
						return;

					if ((session.Caption == capition))
						pvcHmiNode = session;
				}
			}
		}

		public void CreateFromCommResponse(LORLEVEX.Comm.CommConnection commResponseData)
		{
            #region Bring up Visual Studio output window

            //----- Check if output window is minimized, and if so, restore it.
            //      Then continue to bring up the window and move it toward the forefront.
            CCWUtilities.OutputWindowUtility.BringUpOutputWindow();

            #endregion

		    PvcPrjOrgPackageInterface.IPVcPrjOrgService pvcPrjOrgService = Package.GetGlobalService(typeof (PvcPrjOrgPackageInterface.SPVcPrjOrgService)) as PvcPrjOrgPackageInterface.IPVcPrjOrgService;
		    if (pvcPrjOrgService == null)
		        return;

		    // Enterprise editions get the first browser type name; every other edition gets the
		    // second.
		    pvcPrjOrgService.SetRSLinxBrowserName(SELDALOR.ShellInterop.PreferencesRSLinxEdition.GetCurrentRSLinxEdition() == SELDALOR.ShellInterop.RSLinxEdition.Enterprise ? "LORLEVEX.Comm.RSLinxEnterprise.RSLECommBrowser" : "LORLEVEX.Comm.RSLinx.RSLinxCommBrowser");

		    // The application is uploaded into the user's temp directory. The callback brings the
		    // output window forward again each time the service invokes it.
		    pvcPrjOrgService.UploadApplicationFromPvc(null, commResponseData.ConnectionPath, System.IO.Path.GetTempPath(), (sender, args) =>
		                                                                                                                       {
                                                                                                                                   CCWUtilities.OutputWindowUtility.BringUpOutputWindow();
		                                                                                                                       });

        }

		/// <summary>
		/// Returns null, not an empty list, when PVc is not installed or the service is missing, so
		/// callers must check for null as well as Count.
		/// </summary>
		public System.Collections.Generic.List<SELDALOR.CatalogService.IDeviceCatalogItem> GetCatalogItems()
		{
			// We don't want to return the PVc devices if PVc is NOT installed.
			if (!PvcVsxPackage.IsPVcInstalled)
				return null;

			List<SELDALOR.CatalogService.IDeviceCatalogItem> items = new List<SELDALOR.CatalogService.IDeviceCatalogItem>();

			PvcPrjOrgPackageInterface.IPVcPrjOrgService pvcPrjOrgService = Package.GetGlobalService(typeof(PvcPrjOrgPackageInterface.SPVcPrjOrgService)) as PvcPrjOrgPackageInterface.IPVcPrjOrgService;
			if (pvcPrjOrgService == null)
				return null;

			List<PvcPrjOrgPackageInterface.PlatformInfo> supportedPlatformInfoList;

			// The shell environment is set on every call, before the platform list is requested.
			pvcPrjOrgService.SetPVcShellEnvironment(PvcPrjOrgPackageInterface.PVcShellEnvironment.PVcinCCW);
			pvcPrjOrgService.GetPlatformInfoList(out supportedPlatformInfoList);
            // Each platform gives exactly one item. Series 0 uses the HMI caption and any other
            // series the refresh caption; both carry the display name, small image, a null
            // extension and the PvcLibrary type.
            foreach (PvcPrjOrgPackageInterface.PlatformInfo pInfo in supportedPlatformInfoList)
            {
                DeviceCatalogItem pvcTerminal;

                // The "HMI Caption" depends on the platform series.
                if (pInfo.Series == 0)
                    pvcTerminal = new DeviceCatalogItem
                                    (
                                        SELDALOR.PVC.Globalization.ShellAndIFRes.PvcHMICatalogCaption,
                                        pInfo.PlatformDisplayName,
                                        pInfo.PlatformImageSmall,
                                        null,
                                        typeof (PvcLibrary)
                                    );
                else
				    pvcTerminal = new DeviceCatalogItem
									(
                                        SELDALOR.PVC.Globalization.ShellAndIFRes.PvcRefreshHMICatalogCaption,
										pInfo.PlatformDisplayName,
                                        pInfo.PlatformImageSmall,
										null,
										typeof (PvcLibrary)
									);

				items.Add(pvcTerminal);
			}

			return items;
		}
        
		public void CreateFromObject(Object o, Type type)
		{
			throw new NotImplementedException();
		}

        /// <summary>
        /// Two passes over solution.Projects. The first returns an existing project whose
        /// CamProject type equals the item's CamType; otherwise a project is created and the second
        /// pass looks for it. Null results when there is no solution service or creation produced
        /// no match.
        /// </summary>
        private ACA.IAcfProject GetProjectToUse(SELDALOR.CatalogService.IDeviceCatalogItem item)
        {
            ACA.IAcfSolution solution = Package.GetGlobalService(typeof(ACA.IAcfSolution)) as ACA.IAcfSolution;
            if (solution == null)
            {
                return null;
            }

            foreach (ACA.IAcfProject proj in solution.Projects)
            {
                // A project with a null CamProject yields null here and matches only if
                // item.CamType is also null.
                if (proj.CamProject?.GetType() == item.CamType)
                {
                    return proj;
                }
            }

            //
            // Create proper project type for selected item
            //
            try
            {
                EnvDTE.DTE dte = Package.GetGlobalService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;
                // With no solution object a project goes to the default location. A closed
                // solution first gets a new one, whose path is then used below.
                if (dte.Solution == null)
                {
                    CreateNewProject(null);
                }
                else if(!dte.Solution.IsOpen)
                {
                    MakeNewSolution();
                }

                
                string fullName = dte.Solution.FullName;
                // An unsaved solution has an empty FullName, so its "Path" property supplies the
                // location instead.
                if (string.IsNullOrEmpty(fullName))
                {
                    fullName = dte.Solution.Properties.Item("Path").Value.ToString();
                }

                System.IO.FileInfo solutionFileInfo = new System.IO.FileInfo(fullName);

                // The new project is placed in the directory that contains the solution file.
                CreateNewProject(solutionFileInfo);
            }
            catch
            {
                // Any exception thrown in the block above falls back to creating a project at the
                // default location.
                CreateNewProject(null);
            }

            //
            // Get newly created project
            //
            foreach (ACA.IAcfProject proj in solution.Projects)
            {
                if (proj.CamProject?.GetType() == item.CamType)
                {
                    return proj;
                }
            }

            return null;
        }
        /// <summary>
        /// Returns false when a SystemException occurs and true otherwise. A null argument means
        /// "use the default location plus a fresh numbered folder".
        /// </summary>
        private bool CreateNewProject(System.IO.FileInfo solutionFileInfo)
        {
            try
            {
                
                string rootProjectDirector;
                if (solutionFileInfo == null)
                {
					Microsoft.Win32.RegistryKey vstudioKey;
					//--- Let's see if VS has a current default project location set.
					using (vstudioKey = Microsoft.VisualStudio.Shell.VSRegistry.RegistryRoot(Microsoft.VisualStudio.Shell.Interop.__VsLocalRegistryType.RegType_Configuration))
					{
						// Reads the default new-project location from the registry; a missing or
						// empty value uses the hard-coded folder.
						string defaultProjectLocation = (string)vstudioKey.GetValue("DefaultNewProjectLocation");
						if (String.IsNullOrEmpty(defaultProjectLocation) == true)
							defaultProjectLocation = "C:\\Documents and Settings\\All Users\\Documents\\TestFolder";

                        rootProjectDirector = defaultProjectLocation;
                    }
                    int n = 1;
                    string projectPath;
                    // Probes Project1, Project2, and so on under the root and creates the first
                    // name that does not exist; with Project1 and Project2 present, Project3 is
                    // created.
                    while (true)
                    {
                        projectPath = "";
                        var tempString1 = "Project" + n.ToString();
                        if (projectPath != null && tempString1 != null)
                        {
                            projectPath = System.IO.Path.Combine(rootProjectDirector, tempString1);
                        }
                        if (!System.IO.Directory.Exists(projectPath))
                        {
                            System.IO.Directory.CreateDirectory(projectPath);
                            break;
                        }
                        ++n;
                    }

                    rootProjectDirector = projectPath;
                }
                else
                {
                    rootProjectDirector = solutionFileInfo.Directory.FullName;
                }

				string projectName = "PVc Project";
				// The project directory is "PVc Project" inside the chosen root, created if
				// absent.
				string filename = rootProjectDirector + "\\" + projectName;
                if (!System.IO.Directory.Exists(filename))
                    System.IO.Directory.CreateDirectory(filename);

				EnvDTE.DTE dte = Package.GetGlobalService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;

                // Takes the directory of the executing module, then that directory's parent: a
                // module in A\B\x.dll gives A, and the template path is resolved relative to it.
                string assemblyLocation = System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName));
                string newprojectFileName = string.Empty;
                string newProjectTemplateName = string.Empty;
                {
                    newprojectFileName = System.IO.Path.Combine(assemblyLocation, @"Templates\ProjectTemplatesCache\Fenlevio Automation\EmptyPvcProject.zip\Project.vstemplate");
					newProjectTemplateName = "PVc Project";
                }

                // Exclusive is false, so the template is added to the current solution instead of
                // closing it.
                dte.Solution.AddFromTemplate(newprojectFileName, filename, newProjectTemplateName, false);
            }
            catch (System.SystemException)
            {
                return false;
            }

			return true;
		}

        /// <summary>
        /// Uses the same numbered-folder probe as CreateNewProject and creates a solution named
        /// ProjectN inside folder ProjectN. Every exception is swallowed, so the caller carries on
        /// either way.
        /// </summary>
        private void MakeNewSolution()
        {
            try
            {
                Microsoft.Win32.RegistryKey vstudioKey;
                string rootProjectDirectory;

                using (vstudioKey = Microsoft.VisualStudio.Shell.VSRegistry.RegistryRoot(Microsoft.VisualStudio.Shell.Interop.__VsLocalRegistryType.RegType_Configuration))
                {
                    string defaultProjectLocation = (string)vstudioKey.GetValue("DefaultNewProjectLocation");
                    if (String.IsNullOrEmpty(defaultProjectLocation) == true)
                        defaultProjectLocation = "C:\\Documents and Settings\\All Users\\Documents\\TestFolder";
                    rootProjectDirectory = defaultProjectLocation;
                }
                int n = 1;
                string projectPath;
                string projectName;
                while (true)
                {
                    projectPath = "";
                    projectName = "Project" + n.ToString();
                    if (projectPath != null && projectName != null)
                    {
                        projectPath = System.IO.Path.Combine(rootProjectDirectory, projectName);

                    }
                    if (!System.IO.Directory.Exists(projectPath))
                    {
                        System.IO.Directory.CreateDirectory(projectPath);
                        break;
                    }
                    ++n;
                }
                // If access is refused, the numbered folder stays created but no solution is made.
                if (SELDALOR.ShellInterop.Permission.RequestSlnAccess(System.IO.Path.Combine(projectPath, projectName)))
                {
                    Microsoft.VisualStudio.Shell.Interop.IVsSolution solution = Package.GetGlobalService(typeof(Microsoft.VisualStudio.Shell.Interop.SVsSolution)) as Microsoft.VisualStudio.Shell.Interop.IVsSolution;
                    solution.CreateSolution(projectPath, projectName, 0);
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Returns 0 on success and 1 to 6 for the stage that stopped it: 1 .cha properties
        /// unreadable, 2 no catalog item, 3 no project, 4 no saved solution, 5 backup failed, 6 PVc
        /// project folder missing. A failed file move only shows a message and still returns 0.
        /// </summary>
        public int DoCreateFromCommResponse(PvcPrjOrgPackageInterface.IPVcPrjOrgService svc, string appfilepath, string devicepath)
        {
            PvcPrjOrgPackageInterface.ApplicationInfo appInfo;
            
            // From .cha path to get AppName, PlatformID
            string appName = System.IO.Path.GetFileNameWithoutExtension(appfilepath);
            // For a path ending in App1.cha, the name is App1 and the directory is the folder that
            // contains it.
            string appdir = System.IO.Path.GetDirectoryName(appfilepath);
            if (!svc.GetCHAFileProperties(appName, appdir, out appInfo) || appInfo == null)
                return 1;
            string caption = appName;

            // Get a project catalog to use
            System.Drawing.Image image = null;
            object visualStudioFileExtension = "Import";
            Type camType = null;
            SELDALOR.CatalogService.IDeviceCatalogItem terminal = null;
            // A new instance is used, so its constructor queries the version again before
            // GetCatalogItems runs.
            SELDALOR.CatalogService.IDeviceCatalog hmiCatalog = new PvcCatalogService();
            if (hmiCatalog != null)
            {
                System.Collections.Generic.List<SELDALOR.CatalogService.IDeviceCatalogItem> hmiList = hmiCatalog.GetCatalogItems();
                if (hmiList != null && hmiList.Count > 0)
                {
                    // Matches a catalog item by Name against the platform display name. With no
                    // match the technology becomes "HMI" and the first item's image and type are
                    // used.
                    SELDALOR.CatalogService.IDeviceCatalogItem item = hmiList.FirstOrDefault(x => x.Name == appInfo.PlatformDisplayName);
                    string technologyType = item != null ? appInfo.PlatformDisplayName : "HMI";
                    image = item != null ? item.Image : hmiList[0].Image;
                    camType = item != null ? item.CamType : hmiList[0].CamType;
                    terminal = new DeviceCatalogItem(technologyType, caption, image, visualStudioFileExtension, camType);
                }
            }
            if (terminal == null)
                return 2;

            ACA.IAcfProject project = GetProjectToUse(terminal);
            if (project == null) return 3;

            ACA.IAcfSolution sln = CCWUtilities.SolutionItemsUtil.GetAcfSolution();
            if (sln == null || string.IsNullOrEmpty(sln.FullName)) return 4;

            // The existing project already has a device: it is saved, added to the MRU list and
            // backed up with a "_bak" suffix before being removed.
            if (project.FindTreeNode(project.CamProject).Nodes.Count > 0)
            {
                CCWUtilities.SolutionItemsUtil.SaveProject();
                CCWUtilities.MRUItemsUtil.AddToMRUList(sln.FullName);

                string backupPath = "";
                if (!CCWUtilities.SolutionItemsUtil.BackupSolution(sln.FullName, ref backupPath, "_bak"))
                    return 5;

                // Remove the PVc project from the solution
                EnvDTE80.Solution2 solution = CCWUtilities.SolutionItemsUtil.GetSolution2();
                if (solution != null)
                {
                    // Only the first DTE project whose unique name contains "PVc Project" is
                    // removed.
                    foreach (EnvDTE.Project proj in solution.Projects)
                        if (proj.UniqueName.Contains("PVc Project"))
                        {
                            solution.Remove(proj);
                            break;
                        }
                }
                CCWUtilities.OutputWindowUtility.WriteToOutputWindow(SELDALOR.PVC.Globalization.ShellAndIFRes.GraphicTerminal, backupPath + "\n", false, true);
            }
            

            // Goes through GetProjectToUse again to locate or create the target project, then adds
            // the device node there.
            hmiCatalog.CreateFromCatalogItem(terminal);

            // Move .cha to the PVc project dir
            ACF.IAcfCollection<ACA.IAcfProject> projects = sln.Projects;
            string newroot = string.Empty;
            foreach (ACA.IAcfProject proj in projects)
            {
                // Compares the full type name upper-cased; if several projects match, the last
                // one's folder is used.
                if (proj.CamProject?.GetType().ToString().ToUpperInvariant() == "SELDALOR.PVC.VSX.PVCLIBRARY")
                {
                    newroot = proj.ProjectFolder;
                }
            }

            // An empty newroot, meaning no PvcLibrary project was found, fails Directory.Exists
            // and returns 6.
            if (System.IO.Directory.Exists(newroot))
            {
                string newpath = newroot + "\\" + appName + ".cha";
                try
                {
                    if (System.IO.File.Exists(newpath))
                    {
                        // File.Move throws when the destination exists, so an older copy is
                        // deleted first.
                        System.IO.File.Delete(newpath);
                    }
                    System.IO.File.Move(appfilepath, newpath);
                    // The communication path is stored under the project path without the .cha
                    // extension.
                    svc.SaveCommunicationPath(newroot + "\\" + appName, devicepath);
                }
                catch (System.Exception)
                {
                    ZalveLia.Acf.VsxBase.Utility.VSMessageBox.Show(SELDALOR.PVC.Globalization.ShellAndIFRes.UploadingApplicationFailure);
                }
            }
            else
                return 6;
            return 0;


        }

        /// <summary>
        /// Sends one request synchronously and parses an identity only when the result is a success
        /// and at least 15 data bytes came back; otherwise returns null.
        /// </summary>
        private Identity GetIdentity(LORLEVEX.Comm.CommConnection comm)
        {
            LORLEVEX.Utilities.Message.CipMessage cipMsg = new LORLEVEX.Utilities.Message.CipMessage();
            cipMsg.ServiceNumber = 0x01;
            cipMsg.IOI = LORLEVEX.Utilities.Message.CipMessage.CreateIoi(1, 1, true);

            LORLEVEX.Utilities.Message.OnlineResponseMessage rsp = LORLEVEX.Utilities.Message.ConnectionExtensions.SendSynchronous(comm, cipMsg);
            if (rsp != null && LORLEVEX.Utilities.ResultExtensions.IsSuccess(rsp.Result) && rsp.Data.Length >= 15)
                return Identity.FromPacket(rsp.Data);

            return null;
        }

        private bool IsTerminalSupportUpload(Identity id)
        {
            // Vendor, then device type, then product code and revision must all pass; any mismatch
            // returns false.
            if (id.VendorID != 1) return false; // Not the expected vendor
            if (id.DeviceType != 24) return false; // Not Graphic Device

            bool isSupportUpload = false;
            switch (id.ProductCode)
            {
                case 148: // 2711R-T4T
                case 149: // 2711R-T7T
                case 150: // 2711R-T10T
                    // Only major revision 4 or later qualifies, so product 149 at revision 3
                    // returns false.
                    if (id.MajorRevision >= 4)
                        isSupportUpload = true;
                    break;
            }

            return isSupportUpload;
        }

        /// <summary>
        /// Maps product codes 0x94 to 0x96, which are 148 to 150, to catalog names. An unknown code
        /// returns null, while First throws if no catalog item carries the name.
        /// </summary>
        private SELDALOR.CatalogService.IDeviceCatalogItem FindCatalogItem(Identity id)
        {
            string name = "";
            switch (id.ProductCode)
            {
                case 0x94: name = "2711R-T4T"; break;
                case 0x95: name = "2711R-T7T"; break;
                case 0x96: name = "2711R-T10T"; break;
            }

            if (string.IsNullOrEmpty(name))
                return null;

            return GetCatalogItems()
                .First(cat => 0 == string.CompareOrdinal(cat.Name, name));
        }

        #endregion

		/// <summary>
		/// Returns the stored list itself, which always contains the single entry added in the
		/// constructor.
		/// </summary>
		public IEnumerable<SELDALOR.CatalogService.IHelpAboutInformation> GetHelpAboutInformation()
		{
			return m_helpAboutInformation;
		}
	}
	#endregion
}
