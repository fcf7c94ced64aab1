/*
 * Models the Tags entry of the project tree and meets the device, configuration and part
 * interfaces with fixed answers: most members return null, false, zero or an empty value, and the
 * ListChanged and PropertyChanging accessors ignore their handlers. The node keeps a name, a
 * unique ID, a comment and a save path. The name is copied into the PvcTagNodeProperties object
 * held in Selection.Tag; PostInit subscribes to that object, so a name change made there refreshes
 * the node and is raised again on the node's own PropertyChanged. A save must pass through
 * OnDocumentSaving, which records the path, before OnDocumentSaved appends a "UniqueId;Name;" line
 * to that file.
 */
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using ZalveLia.Acf.Core.Authoring;
using System.Runtime.Serialization;
using System.IO;

namespace SELDALOR.PVC.vsx.Nodes
{
    public class PvcTagNode : 
                    AcfTreeNode, 
                    ISerializable,
                    IAcfConfiguration,
                    IAcfDeviceNode,
                    IAcfDeviceInfo
    {
        /// <summary>
        /// Display name; only the Name setter writes it, and that setter also passes it to the
        /// properties object.
        /// </summary>
        private string m_Name = string.Empty;
        /// <summary>
        /// Read by UniqueId; it stays empty until SetUniqueID is called and is not touched by
        /// renaming.
        /// </summary>
        private string m_UniqueID;
        private string m_Comment;

        /// <summary>
        /// Path captured when a save begins and used when it ends; it is empty before any save.
        /// </summary>
        private string m_sFilePath = string.Empty;

        public PvcTagNode()
        {
            m_UniqueID = string.Empty;
            m_Comment = string.Empty;
        }

        public object SyncRoot { get { return null; } }

        /// <summary>
        /// The node is its own device info: Info returns this, and its setter, like the other
        /// setters here, discards the value.
        /// </summary>
        public IAcfDeviceInfo Info { get { return this; } set { } }

        public int Alignment { get { return 0; } set { } }

        public BitmapSource Image { get { return null; } }

        public bool IsBigEndian { get { return false; } set { } }

        /// <summary>
        /// Caption, GetEditLabel and FullName all return Name, so renaming changes the label shown
        /// while UniqueId keeps the value it was given.
        /// </summary>
        public override string Caption { get { return Name; } }

        public override string UniqueId { get { return m_UniqueID; } }

        // Workaround to work with parts
        public void SetUniqueID(string id)
        {
            // AddPvcTagNode passes the same string it assigns to Name, so Caption and UniqueId
            // begin equal, and IsNameUnique compares both.
            m_UniqueID = id;
        }

        public override object GetPropertyObject()
        {
            return null;
        }

        public override void PostInit()
        {
            // The base initialization runs first. Selection.Tag must be a PvcTagNodeProperties:
            // another type makes the cast throw InvalidCastException, and null gives
            // NullReferenceException.
            base.PostInit();
            ((PvcTagNodeProperties)(Selection.Tag)).PropertyChanged += new PropertyChangedEventHandler(PvcPropertyChanged);
        }

        /// <summary>
        /// Reacts to the properties object: for Name the tree item is refreshed first, then every
        /// change is raised again on this node under the same property name.
        /// </summary>
        void PvcPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Name")
            {
                Refresh();
            }
            
            NotifyPropertyChanged(e.PropertyName);
        }

        public void NotifyPropertyChanged(string info)
        {
            // Raises only when a handler is attached.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public void OnDocumentSaving(object sender, AcfDocumentSavingEventArgs e)
        {
            // Stores the moniker for the write that follows the save; nothing is written yet.
            m_sFilePath = e.Moniker;
        }

        public void OnDocumentSaved(object sender, AcfDocumentSavedEventArgs e)
        {
            try
            {
                // Opens the file for appending, so each completed save adds one line at the end;
                // UniqueId "T1" with name "Pumps" gives "T1;Pumps;". Exceptions, such as
                // StreamWriter's for an empty path, are caught and discarded.
                StreamWriter tw = new StreamWriter(m_sFilePath, true);
                tw.WriteLine( this.UniqueId + ";" + m_Name + ";"  );
                tw.Close();
            }
            catch (System.Exception e1)
            {
            }
        }

        /// <summary>
        /// Empty body: a delete request changes nothing on this node.
        /// </summary>
        public override void Delete()
        {
        }

        #region IAcfTreeNode Related
        public override void SetEditLabel(string label)
        {
            // Renaming in place goes through the Name setter, so the project becomes dirty, the
            // properties object changes and Name is raised.
            Name = label;
        }

        public override string GetEditLabel()
        {
            return Name;
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// Writes nothing into the serialization info.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }

        #endregion
        #region IAcfSymbolicElement Related
        public ZalveLia.Acf.IAcfSymbolicElementTable CreateSymbolicElementTable()
        {
            return null;
        }

        public string Description
        {
            get { return string.Empty; }
        }
        #endregion

        #region IAcfElement Members

        public override ZalveLia.Acf.Core.Authoring.IAcfDocument Document
        {
            get { return null; }
        }

        public IEnumerable<ZalveLia.Acf.IAcfCollection> GetCollections()
        {
            return null;
        }

        public IEnumerable<T> GetCollectionsItems<T>() where T : ZalveLia.Acf.IAcfElement
        {
            return null;
        }

        public IEnumerable<T> GetThreadElements<T>() where T : ZalveLia.Acf.IAcfElement
        {
            return null;
        }

        public ZalveLia.Acf.IAcfId Id
        {
            get { return null; }
        }

        public ZalveLia.Acf.IAcfElement Parent
        {
            get { return null; }
            set { }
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
            // Returns the Bound and Compiled flags together, regardless of state.
            get { return ZalveLia.Acf.AcfElementStatus.Bound | ZalveLia.Acf.AcfElementStatus.Compiled; }
        }

        public ZalveLia.Acf.Core.Authoring.IAcfValidator Validator
        {
            get { return null; }
        }
        #endregion

        #region IAcfVerifiablePart Members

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
        #endregion

        #region IAcfBaseElement Members

        public event ListChangedEventHandler ListChanged
        {
            // Handlers are neither stored nor ever called.
            add { }
            remove { }
        }

        /// <summary>
        /// Nothing passed in is kept; change notices from this node go out only through its own
        /// PropertyChanged.
        /// </summary>
        public void PostInitialize(ZalveLia.Acf.IAcfElement owner, PropertyChangingEventHandler onPropertyChanging, PropertyChangedEventHandler onPropertyChanged, ListChangedEventHandler onListChanged)
        {
        }

        public event PropertyChangingEventHandler PropertyChanging
        {
            add { }
            remove { }
        }

        /// <summary>
        /// The one event in this class with real storage; NotifyPropertyChanged raises it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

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
                // Selection.CamProject must be a PvcLibrary; otherwise the as-cast leaves camp
                // null and setting IsDirty throws NullReferenceException.
                PvcLibrary camp = Selection.CamProject as PvcLibrary;
                camp.IsDirty = true;

                // Setting prop.Name fires the properties object's event, which after PostInit
                // calls PvcPropertyChanged to refresh and raise Name; the next call raises Name
                // again.
                PvcTagNodeProperties prop = (PvcTagNodeProperties)Selection.Tag;
                prop.Name = m_Name;

                NotifyPropertyChanged("Name");
            }
        }
        #endregion

        #region IAcfConfiguration Members

        public IAcfAccessPath CreateAccessPath()
        {
            return null;
        }

        public IAcfVariable CreateVariable()
        {
            return null;
        }

        public ZalveLia.Acf.IAcfCollection<IAcfVariable> Variables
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
        #region IAcfPartFactory Members

        /// <summary>
        /// No part type is accepted: IsAllowCreatePart answers false and CreatePart returns null.
        /// </summary>
        public ZalveLia.Acf.IAcfPart CreatePart(Type objectType)
        {
            return null;
        }

        public bool IsAllowCreatePart(Type objectType)
        {
            return false;
        }
        #endregion
        #region IAcfResourceCollectionProvider Members

        public IAcfResource CreateResource()
        {
            return null;
        }

        public ZalveLia.Acf.IAcfCollection<IAcfResource> Resources
        {
            get
            {
                // Each read builds a new empty collection, so items added to a returned collection
                // are gone on the next read.
                ZalveLia.Acf.IAcfCollection<IAcfResource> prs = new ZalveLia.Acf.AcfCollection<IAcfResource>();
                return prs;
            }
        }
        #endregion

        #region IAcfConfiguration Members


        /// <summary>
        /// Empty body; Variables returns null, so there are no variables here to reset.
        /// </summary>
        public void ResetVariables()
        {
        }

        #endregion
    }
}
