/*
 * Presents one PVC screen as a leaf node in the project tree. It holds the screen's display name,
 * comment and unique id, and answers most framework interfaces with fixed empty values. The
 * displayed name has the form "<screen number> - <label>" and is mirrored into the
 * PvcScreenNodeProperties object kept in Selection.Tag. PostInit subscribes to that object's
 * change event, so a name change there refreshes the node and is forwarded to this node's own
 * PropertyChanged listeners. Renaming goes through SetEditLabel, which asks the project organizer
 * service to rename the screen before updating Name. The icon is chosen on each read by comparing
 * the screen number with the startup screen stored on the owning PVC node.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using Microsoft.VisualStudio.Shell;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using System.IO;
using System.Text.RegularExpressions;


namespace SELDALOR.PVC.vsx.Nodes
{
    public class PvcScreenNode : AcfTreeNode, ISerializable, IAcfConfiguration, IAcfDeviceNode, IAcfDeviceInfo
    {
        #region Private Members
        /// <summary>
        /// Returned by UniqueId; only SetUniqueID changes it after construction.
        /// </summary>
        private string m_UniqueID = string.Empty;
        private string m_Name = string.Empty;
        private string m_Comment = string.Empty;
        /// <summary>
        /// Target file of the save hook: OnDocumentSaving sets it from the document moniker, and
        /// OnDocumentSaved appends to it.
        /// </summary>
        private string m_sFilePath = string.Empty;
        /// <summary>
        /// Longest label kept in the displayed name; SetEditLabel cuts longer labels to this many
        /// characters.
        /// </summary>
        public const int PVC_MAX_SCREEN_NAME_LENGTH = 50;
        #endregion

        #region Constructor

	    public PvcScreenNode()
		{
		    m_UniqueID = String.Empty;
		    m_Comment = String.Empty;
		}
		#endregion

		#region Properties

        #region IAcfCommentedPart Members
        public string Comment
        {
            set
            {
                m_Comment = value;
            }
            get
            {
                return m_Comment;
            }
        }

        #endregion

        #region IAcfNotifyChange Members
        /// <summary>
        /// The accessors store nothing, so handlers added here are never called; change
        /// notifications go through PropertyChanged instead.
        /// </summary>
        public event ListChangedEventHandler ListChanged
        {
            add
            {
            }
            remove
            {
            }
        }

        public void PostInitialize(IAcfElement owner, PropertyChangingEventHandler onPropertyChanging, PropertyChangedEventHandler onPropertyChanged, ListChangedEventHandler onListChanged)
        {
        }

        #endregion

        #region INotifyPropertyChanging Members

        public event PropertyChangingEventHandler PropertyChanging
        {
            add
            {
            }
            remove
            {
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised by NotifyPropertyChanged, both from the Name setter and when the screen's
        /// properties object reports a change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region IAcfViewpointProvider Members

        public object GetViewpoint(Guid viewpoint)
        {
            return null;
        }

        public bool HasViewpoint(Guid viewpoint)
        {
            return false;
        }

        #endregion

        #region IAcfNamedPart Members

        public string FullName
        {
            get
            {
                return Name;
            }
        }

        public string Name
        {
            set
            {
                // Requires Selection.CamProject to be a PvcLibrary and Selection.Tag to be a
                // PvcScreenNodeProperties. Writing the properties' Name raises their change event,
                // which PvcPropertyChanged handles by refreshing and forwarding "Name", so one
                // assignment reaches PropertyChanged listeners twice: once through that handler
                // and once from the last line.
                m_Name = value;
                (Selection.CamProject as PvcLibrary).IsDirty = true;
                (Selection.Tag as PvcScreenNodeProperties).Name = m_Name;
                NotifyPropertyChanged("Name");
            }
            get
            {
                return m_Name;
            }
        }
        #endregion

        /// <summary>
        /// Property that is used to certify that all access to this object is performed in a mutually exclusive fashion.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return null;
            }
        }

        #region IAcfScope Members

        public IAcfAccessPath CreateAccessPath()
        {
            return null;
        }

        public IAcfVariable CreateVariable()
        {
            return null;
        }

        public IAcfCollection<IAcfVariable> Variables
        {
            get { return null; }
        }

        public ZalveLia.Acf.IAcfCollection<ZalveLia.Acf.Core.Authoring.IAcfGroup> Groups
        {
            get { return null; } // not used by PVC at this time
        }

        public bool IsResourcesInitialized()
        {
            return false; // the resources are not kept: each read gives a new empty collection
        }

        public void ResetVariables()
        {
        }

        #endregion

        #region IAcfPartFactory Members

        public IAcfPart CreatePart(Type objectType)
        {
            return null;
        }

        public bool IsAllowCreatePart(Type objectType)
        {
            return false;
        }

        #endregion

        #region IAcfResourceFactory Members

        public IAcfResource CreateResource()
        {
            return null;
        }

        public IAcfCollection<IAcfResource> Resources
        {
            get
            {
                return new AcfCollection<IAcfResource>();
            }
        }

        #endregion

        #region IAcfDeviceNode Members

        /// <summary>
        /// The node serves as its own device info; assignments are ignored.
        /// </summary>
        public IAcfDeviceInfo Info
        {
            get
            {
                return this;
            }
            set
            {

            }
        }

        #endregion

        #region IAcfDeviceInfo Members

        /// <summary>
        /// Alignment and IsBigEndian are fixed: reads give 0 and false, and writes are ignored.
        /// </summary>
        public int Alignment
        {
            get
            {
                return 0;
            }
            set
            {

            }
        }

        public System.Windows.Media.Imaging.BitmapSource Image
        {
            get
            {
                return null;
            }
        }

        public bool IsBigEndian
        {
            get
            {
                return false;
            }
            set
            {

            }
        }

        #endregion

        #region AcfTreeNode Overrides
        public override string Caption
        {
            get { return Name; }
        }

        public override string UniqueId
        {
            get { return m_UniqueID; }
        }

        public void SetUniqueID(string id)
        {
            m_UniqueID = id;
        }
        public override object GetPropertyObject()
        {
            return null;
        }
        #endregion

        #region IVsHierarchyItemComparer Members
        /// <summary>
        /// Returns -1 whatever node is passed.
        /// </summary>
        public override int Compare(IAcfTreeNode node)
        {
            return -1;
        }
        #endregion

        #region Base Class (IVsUIHierarchyEvent) Members
        /// <summary>
        /// Hooks PvcPropertyChanged to the properties object in Selection.Tag, so later edits made
        /// there refresh this node, such as the name re-assignment in
        /// PvcScreensNodeType.UpdateStartupScreenNumber. If Tag is not a PvcScreenNodeProperties,
        /// the cast gives null and the subscription throws.
        /// </summary>
        public override void PostInit()
        {
            base.PostInit();

            // Register to the core change event
            (Selection.Tag as PvcScreenNodeProperties).PropertyChanged +=
                new PropertyChangedEventHandler(PvcPropertyChanged);

        }

        /// <summary>
        /// Only a Name change triggers Refresh; that is how re-assigning the name redraws the
        /// node's icon. Every reported property, Name included, is then re-raised as this node's
        /// own PropertyChanged.
        /// </summary>
        private void PvcPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Name")
            {
                Refresh();
            }
            NotifyPropertyChanged(e.PropertyName);
        }

        public void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Records the target path so the following OnDocumentSaved call knows which file to append
        /// to.
        /// </summary>
        public void OnDocumentSaving(object sender, AcfDocumentSavingEventArgs e)
        {
            m_sFilePath = e.Moniker;
        }

        public void OnDocumentSaved(object sender, AcfDocumentSavedEventArgs e)
        {
            // Any failure, such as a path never set by OnDocumentSaving or an I/O error, is caught
            // and ignored, so no error reaches the caller.
            try
            {
                // Opens in append mode and adds one line "UniqueId;Name;" per save; for example,
                // "3;3 - Intro;" for id 3 and name "3 - Intro".
                StreamWriter outputFile = new StreamWriter(@m_sFilePath, true);
                outputFile.WriteLine(UniqueId + ";" + Name + ";");
                outputFile.Close();
            }
            catch (Exception)
            {
            }
        }

        public override int ImageIndex
        {
            get
            {

                IPVcPrjOrgService PVcPrjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

                // Falls back to the base icon when the organizer service is absent or no
                // application is open.
                if (PVcPrjOrgService == null || !PVcPrjOrgService.IsApplicationOpen())
                {
                    return base.ImageIndex;
                }

                // The startup number comes from the PVC node two levels up (screen, then screens
                // folder, then PVC node). It stays 0 when this node is not under a PvcScreensNode,
                // or when the node above lacks PvcNodeProperties.
                int startupScreenNum = 0;
                if (base.Parent is PvcScreensNode)
                {
                    PvcNode pvcNode = base.Parent.Parent as PvcNode;
                    if (pvcNode != null)
                    {
                        PvcNodeProperties pvcNodeProperties = pvcNode.Selection.Tag as PvcNodeProperties;
                        if (pvcNodeProperties != null)
                        {
                            startupScreenNum = pvcNodeProperties.StartupScreen;
                        }
                    }
                }

                AcfTreeNode node = this as PvcScreenNode;
                if (null != node)
                {
                    PvcScreenNodeProperties properties = node.Selection.Tag as PvcScreenNodeProperties;

                    if (null != properties)
                    {
                        int screenNum = properties.ScreenNum;
                        // Example: with StartupScreen 2, screen 2 gets the startup icon and screen
                        // 5 the normal screen icon.
                        if (screenNum == startupScreenNum)
                        {
                            return GetImageIndex(VSCT.GuidPvcStartupScreenNode);
                        }
                        else
                        {
                            return GetImageIndex(VSCT.GuidPvcScreenNode);
                        }
                    }
                }
                return base.ImageIndex;
            }
        }

        /// <summary>
        /// Screens cannot be deleted from the tree: this returns false and Delete does nothing.
        /// </summary>
        public override bool CanDeleteItem()
        {
            return false;
        }

        public override void Delete()
        {
        }

        public override void Select()
        {
            base.Select();
        }

        /// <summary>
        /// Strips a "&lt;number&gt; - " prefix only when it starts the string. With number "3", "3
        /// - Intro" becomes "Intro", while "Intro 3 - x" is returned unchanged.
        /// </summary>
        private string RemoveScreenNumber(string fullName, string screenNumber)
        {
            string screenNumberSubString = string.Format("{0} - ", screenNumber);
            if (fullName.IndexOf(screenNumberSubString) == 0)
            {
                fullName = fullName.Substring(screenNumberSubString.Length);
            }
            return fullName;
        }

        /// <summary>
        /// The screen number is taken from the current Name as the text before the first " - ", so
        /// "3 - Main" gives "3". A typed label of either "3 - Intro" or "Intro" becomes the label
        /// "Intro" and the new name "3 - Intro".
        /// </summary>
        public override void SetEditLabel(string label)
        {
            //remove screen number if label contains it
            string screenNumber = Name.Substring(0, Name.IndexOf(" - "));
            label = RemoveScreenNumber(label, screenNumber);

            string fullName = screenNumber + " - " + label;

            // Nothing changes unless the organizer service exists and has an application open.
            IPVcPrjOrgService prjOrgMgr = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgMgr == null)
            {
                return;
            }

            if (!prjOrgMgr.IsApplicationOpen())
            {
                return;
            }

            // Rejects labels that are blank or made only of underscores. "___" has 3 underscores
            // and trimmed length 3, and "  " has 0 and 0, so both return here.
            if (Regex.Matches(label, "_").Count == label.Trim().Length)
            {
                return;
            }

            bool bSetScreenNameSuccess = false;
            int screenNum = 0;
            // The screen is renamed in the application first. The tree name changes only if the
            // number parses and SetScreenName reports success.
            if (int.TryParse(screenNumber, out screenNum))
            {
                bSetScreenNameSuccess = prjOrgMgr.SetScreenName(screenNum, label);
            }

            if (bSetScreenNameSuccess)
            {
                // The service receives the full label, but the displayed name keeps only its first
                // 50 characters; a 60-character label shows as "3 - " plus 50 characters.
                if (label.Length > PVC_MAX_SCREEN_NAME_LENGTH)
                {
                    fullName = screenNumber + " - " + label.Substring(0, PVC_MAX_SCREEN_NAME_LENGTH);
                }
                // Assigning Name also updates the properties object, marks the library dirty and
                // notifies listeners.
                Name = fullName;
            }
        }

        public override string GetEditLabel()
        {
            return Name;
        }

        /// <summary>
        /// Writes nothing into the serialization info.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {

        }

        
        #endregion

        public IAcfSymbolicElementTable CreateSymbolicElementTable()
        {
            return null;
        }

        public string Description
        {
            get { return string.Empty; }
        }

        public override IAcfDocument Document
        {
            get { return null; }
        }

        public IEnumerable<IAcfCollection> GetCollections()
        {
            return null;
        }

        public IEnumerable<T> GetCollectionsItems<T>() where T : IAcfElement
        {
            return null;
        }

        public IEnumerable<T> GetThreadElements<T>() where T : IAcfElement
        {
            return null;
        }

        public IAcfId Id
        {
            get { return null; }
        }

        public IAcfElement Parent
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public IAcfSymbolicElement ParentSymbolicElement
        {
            get { return null; }
        }

        public IAcfElement Root
        {
            get { return null; }
        }

        public AcfElementStatus Status
        {
            get { return AcfElementStatus.AvailableForEditing; }
        }

        public IAcfValidator Validator
        {
            get { return null; }
        }

        #endregion
    }
}
