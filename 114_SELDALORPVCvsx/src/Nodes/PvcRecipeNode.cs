/*
 * Represents the recipe list as a tree node whose real state is a name, a unique ID, a comment and
 * a save path. Most interface members return null, false, zero or empty values, and their setters
 * drop what they are given. A name change travels in one direction: the Name setter marks the
 * owning PvcLibrary dirty and copies the name into the PvcRecipeNodeProperties held in
 * Selection.Tag. That object's change event, hooked up in PostInit, refreshes the node and
 * re-raises the event from this node. Saving needs OnDocumentSaving to run before OnDocumentSaved,
 * because the first records the path the second appends to.
 */
#region Using directives

using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;


using ZalveLia.Acf.Aam;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.Concrete;
using ZalveLia.Acf.Control;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Windows.Media.Imaging;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using System.Runtime.Serialization;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Control.Iec61131;
using SELDALOR.PVC.Globalization;

#endregion

namespace SELDALOR.PVC.vsx.Nodes
{
	/// <summary>
	/// This class is responsible for representing the recipe list. 
	/// </summary>
    public class PvcRecipeNode : AcfTreeNode, ISerializable, IAcfConfiguration, IAcfSymbolicElement, IAcfElement,
        IAcfVerifiablePart, IAcfPart, IAcfCommentedPart, IAcfNotifyChange, INotifyPropertyChanging, INotifyPropertyChanged,
        IAcfViewpointProvider, IAcfNamedPart, IAcfScope, IAcfServiceProviderElement, IServiceProvider,
        IAcfVariableCollectionProvider, IAcfCollectionProvider, IAcfPartFactory, IAcfFactory,
        IAcfResourceCollectionProvider, IAcfDeviceNode, IAcfDeviceInfo
    {
        /// <summary>
        /// Backs Name, Caption, FullName and the edit label, and is written only through the Name
        /// setter.
        /// </summary>
        private string m_Name = String.Empty;
        /// <summary>
        /// Holds the moniker from the latest OnDocumentSaving call and stays empty until then, in
        /// which case OnDocumentSaved writes nothing.
        /// </summary>
        private string m_sFilePath = string.Empty;
		/// <summary>
		/// Returned by UniqueId and set only through SetUniqueID; it is kept apart from the name,
		/// so a rename leaves it unchanged.
		/// </summary>
		private string m_UniqueID;
		private string m_Comment;
        public PvcRecipeNode()
		{
			m_UniqueID = String.Empty;
			m_Comment = String.Empty;
		}

        #region IAcfExtensiblePart Members

        /// <summary>
        /// Returns null, so callers get no object to lock on.
        /// </summary>
        public object SyncRoot
        {
            get { return null; }
        }

        #endregion

        #region IAcfDeviceNode Members

        /// <summary>
        /// The node serves as its own device info; the setter discards its value, so Info keeps
        /// returning this instance.
        /// </summary>
        public IAcfDeviceInfo Info
        {
            get { return this; }
            set { }
        }

        #endregion

        #region IAcfDeviceInfo Members

        public int Alignment
        {
            get { return 0; }
            set { }
        }

        public BitmapSource Image
        {
            get { return null; }
        }

        public bool IsBigEndian
        {
            get { return false; }
            set { }
        }

        #endregion

        /// <override/>
        /// <see cref="AcfTreeNode.Caption"/>
		public override string Caption
		{
			get
			{
				// The tree caption follows the name, so a rename shows once Refresh runs in
				// PvcPropertyChanged.
				return Name;
			}
		}

        /// <override/>
        /// <see cref="AcfTreeNode.UniqueId"/>
        public override string UniqueId
        {
            get
            {
                return m_UniqueID;
            }
        }
        /// <summary>
        /// Sets the UniqueID.
        /// </summary>
        /// <param name="id">The id.</param>
        public void SetUniqueID(string id)
        {
            m_UniqueID = id;
        }

        public override object GetPropertyObject()
        {
            return null;
        }
        public override void PostInit()
        {
            // The base PostInit runs first, then the handler is attached to the object in
            // Selection.Tag; that object must be a PvcRecipeNodeProperties, or the cast gives null
            // and the subscription throws.
            base.PostInit();

            (this.Selection.Tag as PvcRecipeNodeProperties).PropertyChanged += PvcPropertyChanged;
        }

        /// <summary>
        /// Relays changes from the properties object: a "Name" change also refreshes the node so
        /// its caption updates, and every change is re-raised from this node under the same
        /// property name.
        /// </summary>
        private void PvcPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Name")
            {
                Refresh();
            }
            NotifyPropertyChanged(e.PropertyName);
        }

        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Happens before the document is saved.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnDocumentSaving(object sender, AcfDocumentSavingEventArgs e)
        {
            m_sFilePath = e.Moniker;
        }

        /// <summary>
        /// Happens after the document has been saved.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnDocumentSaved(object sender, AcfDocumentSavedEventArgs e)
        {
            try
            {
                // Opens the file in append mode, so each save adds a new line instead of replacing
                // the file; for UniqueId "R1" and Name "Recipes" the line is "R1;Recipes;". Any
                // exception, such as one from an empty or unwritable path, is caught and ignored,
                // so a failed write is not reported.
                StreamWriter writeStream = new StreamWriter(m_sFilePath, true);

                writeStream.WriteLine(this.UniqueId + ";" + this.Name + ";");

                writeStream.Close();

            }
            catch (Exception)
            {
            }
        }

        public override void SetEditLabel(string label)
        {
            // Goes through the Name setter, so an in-place rename marks the project dirty and
            // raises the change events.
            Name = label;
        }

        /// <summary>
        /// Gets the current edit label.
        /// </summary>
        public override string GetEditLabel()
        {
            return Name;
        }

        /// <summary>
        /// Needed to serialize the object. ISerializable implementation
        /// </summary>
        public void GetObjectData(
            SerializationInfo info, StreamingContext context)
        {
        }

        #region IAcfMemberFactory Members
        public IAcfSymbolicElementTable CreateSymbolicElementTable()
        {
            return null;
        }
        #endregion

        #region IAcfElementInfo Members

        public string Description
        {
            get { return String.Empty; }
        }

        #endregion

        #region IAcfElement Members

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
            get { return null; }
            set { }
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
            // Reports the node as both readable and modifiable by combining the two flags.
            get { return AcfElementStatus.Readable | AcfElementStatus.Modifiable; }
        }

        public IAcfValidator Validator
        {
            get { return null; }
        }

        #endregion

        #region IAcfCommentedPart Members

        public string Comment
        {
            get { return m_Comment; }
            set { m_Comment = value; }
        }

        #endregion

        #region IAcfNotifyListChange Members

        public event ListChangedEventHandler ListChanged
        {
            // Handlers are discarded, so subscribers never receive list change notifications.
            add { }
            remove { }
        }

        #endregion

        #region IAcfPart Members

        /// <summary>
        /// Ignores the owner and the handlers passed in; change notification comes instead from
        /// PostInit and the PropertyChanged event.
        /// </summary>
        public void PostInitialize(IAcfElement owner,
            System.ComponentModel.PropertyChangingEventHandler onPropertyChanging,
            PropertyChangedEventHandler onPropertyChanged,
            ListChangedEventHandler onListChanged)
        {
        }

        /// <summary>
        /// Happens when a property of the node is changing.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging
        {
            // Subscriptions are dropped, so PropertyChanging is never raised; only PropertyChanged
            // is backed by a field.
            add { }
            remove { }
        }

        /// <summary>
        /// Happens when a property of the node changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region IAcfProxyElement Members

        public object GetViewpoint(Guid viewpoint)
        {
            return null;
        }

        public bool HasViewpoint(Guid viewpoint)
        {
            return false;
        }

        #endregion

        #region IAcfSymbolicElement Members

        public string FullName
        {
            // Carries no qualifying prefix and equals the bare name.
            get { return Name; }
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
                // Requires Selection.CamProject to be a PvcLibrary and Selection.Tag to be a
                // PvcRecipeNodeProperties; otherwise a cast gives null and the setter throws after
                // m_Name has already changed.
                PvcLibrary camPvcProject = (Selection.CamProject as PvcLibrary);
                camPvcProject.IsDirty = true;

                (Selection.Tag as PvcRecipeNodeProperties).Name = m_Name;

                // After PostInit, listeners get "Name" twice per rename: once here and once
                // relayed from the properties object through PvcPropertyChanged. Setting the
                // properties name does not call back into this setter, so the chain ends there.
                NotifyPropertyChanged("Name");
            }
        }

        #endregion

        #region IVariableProvider Members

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

        #endregion

        #region IAcfSymbolicPartFactory Members

        public IAcfPart CreatePart(Type objectType)
        {
            return null;
        }

        public bool IsAllowCreatePart(Type objectType)
        {
            return false;
        }

        #endregion

        #region IAcfResourceProvider Members

        public IAcfResource CreateResource()
        {
            return null;
        }

        public IAcfCollection<IAcfResource> Resources
        {
            // Each read builds a new empty collection, so anything added to it is lost.
            get { return new AcfCollection<IAcfResource>(); }
        }

        #endregion

        #region IResetableMember Members

        /// <summary>
        /// Has nothing to reset, since Variables returns null.
        /// </summary>
        public void ResetVariables()
        {
        }

        #endregion
    }

}
