/*
 * Models the Screens entry of the project tree and answers the device, configuration and part
 * interfaces with fixed values: most members return null, false, zero or an empty value, and the
 * ListChanged and PropertyChanging accessors drop their handlers. The state it keeps is a name, a
 * unique ID, a comment and a save path. The name is mirrored into the PvcScreensNodeProperties
 * object in Selection.Tag, and PostInit subscribes to that object so that a name change there
 * refreshes the node and is raised again on the node's own PropertyChanged. On save,
 * OnDocumentSaving must run first to record the path, and OnDocumentSaved then appends a
 * "UniqueId;Name;" line to that file.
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
    public class PvcScreensNode : 
                    AcfTreeNode, 
                    ISerializable,
                    IAcfConfiguration,
                    IAcfDeviceNode,
                    IAcfDeviceInfo
    {
        /// <summary>
        /// Display name; written only by the Name setter, which also copies it into the properties
        /// object.
        /// </summary>
        private string m_Name = string.Empty;
        /// <summary>
        /// Backs UniqueId; it is empty until SetUniqueID runs, and a rename through Name or
        /// SetEditLabel leaves it unchanged.
        /// </summary>
        private string m_UniqueID;
        private string m_Comment;

        /// <summary>
        /// Save target recorded by OnDocumentSaving and read by OnDocumentSaved; it is empty until
        /// the first save starts.
        /// </summary>
        private string m_sFilePath = string.Empty;

        public PvcScreensNode()
        {
            m_UniqueID = string.Empty;
            m_Comment = string.Empty;
        }

        public object SyncRoot { get { return null; } }

        /// <summary>
        /// The node serves as its own device info, so Info returns this and assignments to it are
        /// ignored, like the other setters in this group.
        /// </summary>
        public IAcfDeviceInfo Info { get { return this; } set { } }

        public int Alignment { get { return 0; } set { } }

        public BitmapSource Image { get { return null; } }

        public bool IsBigEndian { get { return false; } set { } }

        /// <summary>
        /// Caption, GetEditLabel and FullName all read Name, so a rename changes what the tree
        /// shows while UniqueId keeps its first value.
        /// </summary>
        public override string Caption { get { return Name; } }

        public override string UniqueId { get { return m_UniqueID; } }

        // Workaround to work with parts
        public void SetUniqueID(string id)
        {
            // AddPvcScreensNode calls this with the same text it gives to Name, so UniqueId and
            // Caption start out equal; IsNameUnique checks both.
            m_UniqueID = id;
        }

        public override object GetPropertyObject()
        {
            return null;
        }

        public override void PostInit()
        {
            // base.PostInit runs before the subscription. The cast requires Selection.Tag to hold
            // a PvcScreensNodeProperties: any other type throws InvalidCastException, and null
            // throws NullReferenceException.
            base.PostInit();
            ((PvcScreensNodeProperties)(Selection.Tag)).PropertyChanged += new PropertyChangedEventHandler(PvcPropertyChanged);
        }

        /// <summary>
        /// Handles changes on the properties object: a Name change refreshes the tree item first,
        /// and every change, Name or not, is then raised again under the same property name.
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
            // With no handler attached, nothing is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public void OnDocumentSaving(object sender, AcfDocumentSavingEventArgs e)
        {
            // Only the path is stored here; nothing is written until the save has finished.
            m_sFilePath = e.Moniker;
        }

        public void OnDocumentSaved(object sender, AcfDocumentSavedEventArgs e)
        {
            try
            {
                // The file is opened in append mode, so each save adds one line at its end; for
                // UniqueId "S1" and name "Main" the line is "S1;Main;". Any exception, such as the
                // one StreamWriter throws for an empty path, is caught and dropped.
                StreamWriter tw = new StreamWriter(m_sFilePath, true);
                tw.WriteLine(this.UniqueId + ";" + m_Name + ";");
                tw.Close();
            }
            catch (System.Exception e1)
            {
            }
        }

        public override bool CanDeleteItem()
        {
            // Reports the node as not deletable; Delete below also has an empty body.
            return false;
        }

        public override void Delete()
        {
        }

        public override void Select()
        {
            base.Select();
        }

        #region IAcfTreeNode Related
        public override void SetEditLabel(string label)
        {
            // An in-place rename runs the full Name setter: the project is marked dirty, the
            // properties object is updated and Name is raised.
            Name = label;
        }

        public override string GetEditLabel()
        {
            return Name;
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// Adds no values, so serializing the node records none of its fields.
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
            // Returns Bound and Compiled combined, whatever the node holds.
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
            // Empty accessors: handlers are not stored, and the event is never raised.
            add { }
            remove { }
        }

        /// <summary>
        /// The given owner and handlers are not kept; listeners hear of changes on this node only
        /// through its own PropertyChanged.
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
        /// The only event in this class with a backing delegate; NotifyPropertyChanged raises it.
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
                // Requires Selection.CamProject to be a PvcLibrary; with anything else the as-cast
                // yields null and setting IsDirty throws NullReferenceException.
                PvcLibrary camp = Selection.CamProject as PvcLibrary;
                camp.IsDirty = true;

                // Assigning prop.Name raises the properties object's event, which after PostInit
                // reaches PvcPropertyChanged, refreshing the node and raising Name once; the call
                // below raises Name a second time.
                PvcScreensNodeProperties prop = (PvcScreensNodeProperties)Selection.Tag;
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
        /// Every part type is refused: CreatePart returns null and IsAllowCreatePart returns false.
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
                // A fresh empty collection is built on each read, so two reads return different
                // objects and nothing added to one is seen later.
                ZalveLia.Acf.IAcfCollection<IAcfResource> prs = new ZalveLia.Acf.AcfCollection<IAcfResource>();
                return prs;
            }
        }
        #endregion

        #region IAcfConfiguration Members


        /// <summary>
        /// Empty body, in step with Variables, which returns null.
        /// </summary>
        public void ResetVariables()
        {
        }

        #endregion
    }

}
