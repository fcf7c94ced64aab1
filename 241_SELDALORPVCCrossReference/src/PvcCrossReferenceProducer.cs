/*
 * Collects cross references between PVc tags and device variables for the workbench, and is
 * exported through MEF as a cross reference producer. For a project named as a PVc project, it
 * asks the global PVc project-organization service whether the application is open; if it is not,
 * it returns a single reference for the project. Otherwise it reads the tag list and the current
 * application name from the service and resolves each tag address against the Micro800 resource.
 * It then emits one or two tag references per resolved variable, each with its read/write kind. A
 * missing service or resource ends the scan with an empty list.
 */
using System.ComponentModel.Composition;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Internal.CrossReference;

using System.Collections.Generic;
using ZalveLia.Acf;
using System.ComponentModel;
using ZalveLia.Acf.Internal.Core.Authoring;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using Microsoft.VisualStudio.Shell;
using ZalveLia.Acf.Control;
using SELDALOR.PVC.vsx;
using TorvaZa.ConnectedComponentsWorkbench;
using CCWUtilities = TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.PVC.CrossReference
{
    [Export(typeof(IWbCrossReferenceProducer))]
    [ExportMetadata("Name", "ProducerPvc")]
    public class PvcCrossReferenceProducer : IWbCrossReferenceProducer
    {
        #region IWbCrossReferenceProducer Members

        /// <summary>
        /// Never returns null; every early exit returns the same list, which is empty except in the
        /// closed-application case.
        /// </summary>
        public IEnumerable<IWbCrossReference> CollectCrossReferences(IAcfProject project)
        {
            List<IWbCrossReference> pvcCrossReferences = new List<IWbCrossReference>();

            if (!IsPvcProject(project))
            {
                return pvcCrossReferences;
            }

            // The service comes from the global Visual Studio service provider; a null result
            // yields no references.
            IPVcPrjOrgService pvcPrjOrgService =
                   Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            if (pvcPrjOrgService == null)
            {
                return pvcCrossReferences;
            }

            // Check to see if the PVc data is valid. If the device project is not open then the PVc rungs is no longer
            // valid and the question mark remains next to the PVc icon in solution explorere.
            if (!pvcPrjOrgService.IsApplicationOpen())
            {
                PvcApplicationNotOpenReference pvcApplicationNotOpenXref = new PvcApplicationNotOpenReference(project);
                pvcCrossReferences.Add(pvcApplicationNotOpenXref);
                return pvcCrossReferences;
            }

            // Tag addresses are resolved only within this resource, so without it no variable can
            // be matched.
            IAcfResource micro800Resource = Micro800Utility.GetMicro800Resource();
            if (micro800Resource == null)
            {
                return pvcCrossReferences;
            }

            // find the PVc routines in the workspace.
            List<PVcTagInfo> pvcTagList = null;
            pvcPrjOrgService.GetPVcTagInfoList(out pvcTagList);
            
            ApplicationInfo appInfo;
            // The application's name becomes the Device column of every tag reference built below.
            pvcPrjOrgService.GetCurrentApplicationInfo(out appInfo);
            string pvcName = appInfo.Name;
            
            // Create cross references for all the variables in the PVc Routines.
            foreach (PVcTagInfo tagInfo in pvcTagList)
            {
                // Lookup uses the tag's address with an empty string as the last argument; a null
                // result skips the tag.
                IAcfVariable variable = CCWUtilities.VariableUtility.GetIAcfVariable(micro800Resource, 
                                                                        tagInfo.TagAddress, 
                                                                        string.Empty);
                // Don't add a variable reference if we can't find the variable in the device project which can happen if
                // the variable gets renamed in the device project and hasn't been updated in the PVc project yet.
                if (variable == null) continue;
                
                // Access type 1 yields a Write reference, 2 yields a Read, and any other value
                // yields both, so a tag with access type 0 or 3 appears twice in the results.
                if (tagInfo.AccessType == 1)
                {
                    pvcCrossReferences.Add(new PvcTagCrossReference(variable, 
                                                                    project, 
                                                                    pvcName, 
                                                                    tagInfo,
                                                                    WbCrossReferenceKind.Write));
                }
                else if(tagInfo.AccessType == 2)
                {
                    pvcCrossReferences.Add(new PvcTagCrossReference(variable, 
                                                                    project, 
                                                                    pvcName, 
                                                                    tagInfo,
                                                                    WbCrossReferenceKind.Read));
                }
                else
                {
                    pvcCrossReferences.Add(new PvcTagCrossReference(variable, 
                                                                    project, 
                                                                    pvcName, 
                                                                    tagInfo,
                                                                    WbCrossReferenceKind.Write));
                    pvcCrossReferences.Add(new PvcTagCrossReference(variable, 
                                                                    project, 
                                                                    pvcName, 
                                                                    tagInfo,
                                                                    WbCrossReferenceKind.Read));
                }
            }


            return pvcCrossReferences;
        }

        #endregion

        #region IAcfPart Members

        public object SyncRoot
        {
            get { return null; }
        }

        #endregion

        #region IAcfService Members

        /// <summary>
        /// Add and remove do nothing, so subscribers are never notified; together with Version
        /// always returning 0, the producer reports no changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { }
            remove { }
        }

        #endregion

        #region IAcfVersionCountProvider Members

        public int Version
        {
            get { return 0; }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Exact, case-sensitive match on the project name, so a project called "pvc project" is
        /// not treated as a PVc project.
        /// </summary>
        protected bool IsPvcProject(IAcfProject project)
        {
            return project.Name.Equals("PVc Project");
        }

        #endregion
    }
}
