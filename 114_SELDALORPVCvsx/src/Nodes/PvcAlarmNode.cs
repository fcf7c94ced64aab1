using System;
using System.Collections.Generic;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Iec61131;
using System.Windows.Media.Imaging;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Microsoft.VisualStudio.Shell;
using SELDALOR.PVC.Globalization;
using SystemSecurity = System.Security;
using System.Security.Permissions;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using System.IO;

namespace SELDALOR.PVC.vsx.Nodes
{
    /// <summary>
    /// Alarm node.
    /// </summary> 
    public class PvcAlarmNode : ZalveLia.Acf.Core.Authoring.AcfTreeNode, ISerializable, ZalveLia.Acf.Control.Iec61131.IAcfConfiguration, ZalveLia.Acf.Control.Network.IAcfDeviceNode, ZalveLia.Acf.Control.Network.IAcfDeviceInfo
    {
        #region - Variables -

        /// <summary>
        /// Empty until SetUniqueID is called; AddPvcAlarmNode sets it to the label.
        /// </summary>
        string m_UniqueID = string.Empty;
        string m_Comment = string.Empty;

        /// <summary>
        /// The name of the node.
        /// </summary>
        private string m_Name = string.Empty;

        /// <summary>
        /// Path of the document being saved.
        /// </summary>
        private string m_sFilePath = string.Empty;

        #endregion

        #region - Constructors -
        /// <summary>
        /// Default constructor of the class.
        /// </summary>
        /// <seealso cref="PvcAlarmNodeType.AddPvcAlarmNode(IAcfTreeNode)"/>
        public PvcAlarmNode()
            : base()
        {
        }
        #endregion

        #region -IAcfDeviceInfo -

        /// <summary>
        /// Gets or sets the device information.
        /// </summary>
        public ZalveLia.Acf.Control.Network.IAcfDeviceInfo Info { get { return this; } set { } }

        /// <summary>Padding</summary>
        public int Alignment { get { return 0; } set { } }

        /// <summary>Image</summary>
        public BitmapSource Image { get { return null; } }

        /// <summary>Gets or sets a value whether the Endianess is BigEndian.</summary>
        public bool IsBigEndian { get { return false; } set { } }

        /// <summary>Synchronized object</summary>
        public object SyncRoot { get { return null; } }

        #endregion

        #region - IAcfDeviceNode -

        /// <summary>Gets the caption of the node.</summary>
        public override string Caption
        {
            // The caption always follows Name, so renaming changes what the tree shows.
            get { return Name; }
        }

        /// <summary>
        /// Gets the unique ID of the node.
        /// </summary>
        public override string UniqueId
        {
            get
            {
                return m_UniqueID;
            }
        }

        /// <summary>
        /// Sets the unique ID of the node.
        /// </summary>
        /// <param name="id">Unique ID to be used for the node.</param>
        public void SetUniqueID(string id)
        {
            m_UniqueID = id;
        }

        /// <summary>
        /// Gets the custom object holding the properties of the node.
        /// </summary>
        /// <returns>Node properties object : null</returns>
        public override object GetPropertyObject()
        {
            // No property grid object is offered for this node.
            return null;
        }

        /// <summary>Perform post-initialization steps.</summary>
        public override void PostInit()
        {
            base.PostInit();

            // Selection.Tag must hold the PvcAlarmNodeProperties passed to the factory, or the
            // cast gives null and the next line throws.
            PvcAlarmNodeProperties properties = base.Selection.Tag as PvcAlarmNodeProperties;
            properties.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(PvcPropertyChanged);
        }

        /// <summary>
        /// Raises property changed notification events.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Parameters of the event.</param>
        private void PvcPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a name change needs the tree item redrawn.
            if(e.PropertyName == "Name")
            {
                this.Refresh();
            }
            // Every change on the properties object is forwarded under the same name to this
            // node's listeners.
            NotifyPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Notify the interesteds the property has changed.
        /// </summary>
        /// <param name="info">The string info.</param>
        public void NotifyPropertyChanged(string info)
        {
            // A no-op when no handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

        #endregion

        #region - Persistence -

        /// <summary>How and when to save the node.</summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Arguments that describe the AcfDocumentSavingEventArgs event</param>
        public void OnDocumentSaving(object sender, AcfDocumentSavingEventArgs e)
        {
            // The target path is captured before the save because the saved event does not carry
            // it.
            m_sFilePath = e.Moniker;
        }

        /// <summary>Appends the node's unique ID and name to the saved document.</summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Argument</param>
        public void OnDocumentSaved(object sender, AcfDocumentSavedEventArgs e)
        {
            // Any failure is swallowed, so a save is never reported as failed because of this
            // line.
            try
            {
                // The line is appended after the framework has written the file, in the form
                // "id;name;", for example "Alarms;Alarms;".
                StreamWriter fsWrite = new StreamWriter(m_sFilePath, true);
                fsWrite.WriteLine(this.UniqueId + ";" + this.Name + ";");
                fsWrite.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Set the edit label.</summary>
        /// <param name="label">Label to set</param>
        public override void SetEditLabel(string label)
        {
            // Renaming in the tree goes through Name, which marks the project dirty and notifies
            // listeners.
            Name = label;
        }

        /// <summary>Get the edit label.</summary>
        /// <returns>Name value</returns>
        public override string GetEditLabel()
        {
            return Name;
        }

        /// <summary>Populates serialization data; nothing is written.</summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        public void GetObjectData(SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Nothing is written, so a serialized copy of this node has no state.
            return;
        }
        #endregion

        #region - IAcfElement -

        /// <summary>
        /// Create symbolic element table.
        /// </summary>
        /// <returns>The element table to create</returns>
        public ZalveLia.Acf.IAcfSymbolicElementTable CreateSymbolicElementTable()
        {
            return null;
        }

        public string Description
        {
            get { return string.Empty; }
        }

        public override ZalveLia.Acf.Core.Authoring.IAcfDocument Document
        {
            get { return null; }
        }

        public System.Collections.Generic.IEnumerable<ZalveLia.Acf.IAcfCollection> GetCollections()
        {
            return null;
        }

        public System.Collections.Generic.IEnumerable<T> GetCollectionsItems<T>() where T : ZalveLia.Acf.IAcfElement
        {
            return null;
        }

        public System.Collections.Generic.IEnumerable<T> GetThreadElements<T>() where T : ZalveLia.Acf.IAcfElement
        {
            return null;
        }

        public ZalveLia.Acf.IAcfId Id
        {
            get { return null; }
        }

        public ZalveLia.Acf.IAcfElement Parent
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public ZalveLia.Acf.IAcfSymbolicElement ParentSymbolicElement
        {
            get { return null; }
        }

        public ZalveLia.Acf.IAcfElement Root
        {
            get { return null; }
        }

        public ZalveLia.Acf.AcfElementStatus Status
        {
            // Always reported as accepted.
            get { return ZalveLia.Acf.AcfElementStatus.Valid; }
        }

        public ZalveLia.Acf.Core.Authoring.IAcfValidator Validator
        {
            get { return null; }
        }

        public string Comment
        {
            get
            {
                return m_Comment;
            }
            set
            {
                m_Comment = value;
            }
        }

        /// <summary>
        /// Add and remove do nothing, so handlers are never kept and this event never fires.
        /// </summary>
        public event System.ComponentModel.ListChangedEventHandler ListChanged { add { } remove { } }

        public void PostInitialize(ZalveLia.Acf.IAcfElement owner, System.ComponentModel.PropertyChangingEventHandler onPropertyChanging, System.ComponentModel.PropertyChangedEventHandler onPropertyChanged, System.ComponentModel.ListChangedEventHandler onListChanged)
        {
        }

        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging { add { } remove { } }

        /// <summary>
        /// The only change event on this node that really has handlers; PropertyChanging drops
        /// them.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public object GetViewpoint(Guid viewpoint)
        {
            return null;
        }

        public bool HasViewpoint(Guid viewpoint)
        {
            return false;
        }

        #endregion

        #region - IAcfNamedPart -

        /// <summary>
        /// The node has no owner path, so the full name is the plain name.
        /// </summary>
        public string FullName
        {
            get { return this.Name; }
        }

        public string Name
        {
            get
            {
                return this.m_Name;
            }
            set
            {
                // The field is set first so that listeners reading Name during the notification
                // see the new value.
                m_Name = value;
                ((PvcLibrary)this.Selection.CamProject).IsDirty = true;
                // Selection.Tag must hold the properties object, or the next line throws.
                PvcAlarmNodeProperties node = this.Selection.Tag as PvcAlarmNodeProperties;
                // The properties object raises its own change, which PvcPropertyChanged turns into
                // a refresh and a second Name notification from this node.
                node.Name = m_Name;
                NotifyPropertyChanged("Name");                                
            }
        }
        #endregion

        #region - IAcfConfiguration -

        public ZalveLia.Acf.Control.IAcfAccessPath CreateAccessPath()
        {
            return null;
        }

        public ZalveLia.Acf.Control.IAcfVariable CreateVariable()
        {
            return null;
        }

        public ZalveLia.Acf.IAcfCollection<ZalveLia.Acf.Control.IAcfVariable> Variables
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

        public ZalveLia.Acf.IAcfPart CreatePart(Type objectType)
        {
            return null;
        }

        public bool IsAllowCreatePart(Type objectType)
        {
            return false;
        }

        public ZalveLia.Acf.Control.IAcfResource CreateResource()
        {
            return null;
        }

        public ZalveLia.Acf.IAcfCollection<ZalveLia.Acf.Control.IAcfResource> Resources
        {
            get
            {
                // A new empty collection on every read, so items added to it are lost.
                return new ZalveLia.Acf.AcfCollection<ZalveLia.Acf.Control.IAcfResource>();
            }
        }

        public void ResetVariables()
        {
        }
        #endregion
    }
}
