/*
 * Represents one link from a PVc tag to the device variable it addresses, carrying the read or
 * write kind, the display columns and the navigation target. The producer builds it from a tag's
 * info, and the display properties expose the tag's container, address and name plus the
 * application name. When the workbench renames a device variable, IsVariableReferenced decides
 * whether this tag points at it. OnVariableRenamed then writes the rewritten address back through
 * the PVc service.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Internal.CrossReference;
using SELDALOR.Framework;
using SELDALOR.Framework.Types;
using SELDALOR.PVC.vsx;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using TorvaZa.ConnectedComponentsWorkbench;
using CCWUtilities = TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using System;
using System.Text;

using VsShell = Microsoft.VisualStudio.Shell;

namespace SELDALOR.PVC.CrossReference
{
    /// <summary>
    /// One instance of this class represents a cross reference between a variable and its reference in above PVc 
    /// Project.
    /// </summary>
    class PvcTagCrossReference : INavigatable,
                                 IWbCrossReference,
                                 ICrossReferenceDisplayInfo,
                                 IVariableRenameHandler
    {
        #region Private Fields

        private string _container;
        private string _variableName;
        private string _location;
        private IAcfVariable _referredVariable;
        private string _deviceName;
        private WbCrossReferenceKind _kind;
        private IAcfProject _project;
        /// <summary>
        /// Kept whole so that rename handling can use the tag's address, id and data type.
        /// </summary>
        private PVcTagInfo _tagInfo;

        #endregion

        #region Constructor(s)

        ///<summary>
        /// Class constructor
        ///</summary>
        ///<param name="variable">referenced variable in the device project</param>
        ///<param name="project">PVc project containing the reference</param>
        ///<param name="pvcName">name of PVc Project containing the variable</param>
        ///<param name="tagInfo">PVc tag that refers to the variable</param>
        ///<param name="kind">Read/Write type of variable usage</param>
        public PvcTagCrossReference(IAcfVariable variable, 
                                    IAcfProject project, 
                                    string pvcName,
                                    PVcTagInfo tagInfo,
                                    WbCrossReferenceKind kind)
        {
            _container = tagInfo.Container;
            _variableName = tagInfo.TagAddress;
            // The tag's name, not its address, serves as the location and the navigation key,
            // while the address is shown as Name.
            _location = tagInfo.TagName;
            _referredVariable = variable;
            _deviceName = pvcName;
            _project = project;
            _kind = kind;
            _tagInfo = tagInfo;

        }

        #endregion

        #region INavigatable Members

        public INavigationContext GetNavigateContext()
        {
            // Navigation opens the PVc tag list at this tag's name.
            return new PvcTagListNavigationContext(_location);
        }

        #endregion
        #region IWbCrossReference Members

        public WbCrossReferenceKind Kind
        {
            get { return _kind; }
        }

        public IAcfSymbolicElement Referred
        {
            get { return _referredVariable; }
        }

        public IAcfElement Referring
        {
            get { return _project; }
        }

        #endregion

        #region IAcfPart Members

        public object SyncRoot
        {
            get { return null; }
        }

        #endregion

        #region ICrossReferenceDisplayInfo Members

        public string Container
        {
            get { return _container; }
        }

        public string Device
        {
            get { return _deviceName; }
        }

        public string Location
        {
            get { return _location; }
        }

        public string Name
        {
            get { return _variableName; }
        }

        #endregion

        #region IVariableRenameHandler Members

        public bool IsVariableReferenced(IAcfVariable variable)
        {
            // We only want to rename module variables.
            if (!(variable.Parent is IAcfResource)) return false;

            string rootName = CCWUtilities.VariableUtility.GetVariableRootName(_tagInfo.TagAddress);
            // Case-insensitive comparison of the root name that the utility derives from the tag
            // address against the variable's name.
            if (string.Compare(rootName,variable.Name, true) == 0)
            {
                return true;
            }
            return false;
        }

        public void OnVariableRenamed(IAcfVariable variable, string oldName)
        {
            char[] delimiters = { '[', '.' };
            // Everything from the first '[' or '.' onward is kept as the suffix. Renaming to Pump
            // turns Motor.Speed into Pump.Speed and Arr[3] into Pump[3]. With no delimiter, or one
            // at position 0, the address becomes just the new name.
            int index = _tagInfo.TagAddress.IndexOfAny(delimiters);
            StringBuilder sb = new StringBuilder();
            sb.Append(variable.Name);
            if (index > 0)
            {
                sb.Append(_tagInfo.TagAddress.Substring(index));
            }

            IPVcPrjOrgService pvcPrjOrgService =
                   Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            if (pvcPrjOrgService == null)
            {
                return;
            }

            // The new address is written to the service by tag id and data type; this object's own
            // fields keep the old address.
            pvcPrjOrgService.SetTagValue(_tagInfo.Id, _tagInfo.DataType, sb.ToString());
        }

        #endregion
    }
}
