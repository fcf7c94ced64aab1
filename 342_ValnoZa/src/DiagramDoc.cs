/*
 * Represents one diagram loaded from a device: its identity, name, port, parent and child diagram
 * numbers, an in-memory copy of its background image, and the drawing objects read from storage.
 * The storage constructor opens the diagram's sub-storage and copies the BkImage stream into the
 * background. It then parses the Data stream and sorts the deserialized objects into one overall
 * list plus link-parameter, contact and show-diagram-button lists. Device access and acquisition
 * updates are not held per document; they are fetched from the owning DiagramSet for the calling
 * thread. The set toggles HandleUpdates, which this class forwards to its objects.
 */
using System.IO;
using System.Collections.Generic;
using System.Linq;
using ZenmeTro;
using DALMELIO.DrvAPI;
using System;
using System.Runtime.InteropServices;

namespace ValnoZa
{
    public class DiagramDoc : IDiagramDoc, IDisposable
    {
        /// <summary>
        /// Identity built from the device access, port and diagram number; the storage constructor
        /// takes m_nDiagram from this ID after creating it.
        /// </summary>
        private DiagramID m_DiagramID;
        private DiagramSet m_DiagramSet;
        /// <summary>
        /// The main-thread device access, passed to DiagramID and used as the lookup key into
        /// DiagramSet's per-thread table (see the DeviceAccess property).
        /// </summary>
        private DeviceAccess m_DeviceAccess;
        int m_nDiagram;

        string m_DiagramName = "";

        /// <summary>
        /// Every DisableObjDoc kept from storage, in list order; the three typed lists below hold
        /// subsets of these same instances.
        /// </summary>
        List<IDiagramObjDoc> m_DiagramObjects = new List<IDiagramObjDoc>();
        List<IShowDiagramButtonDoc> m_ShowDiagramDocs = new List<IShowDiagramButtonDoc>();
        List<ILinkParameterDoc> m_LinkParamDiagramDocs = new List<ILinkParameterDoc>();
        List<IContactDoc> m_ContactDiagramDocs = new List<IContactDoc>();

        int m_nPort;

        /// <summary>
        /// Child diagram numbers read from the Data stream; ChildDiagrams returns this list itself,
        /// not a copy.
        /// </summary>
        List<int> m_ChildDiagrams = new List<int>();
        /// <summary>
        /// Stays -1 unless the storage constructor reads a parent number; the first constructor
        /// never changes it.
        /// </summary>
        int m_ParentDiagram = -1;
        /// <summary>
        /// Accumulates background image bytes; SetBackgroundImage appends rather than replaces.
        /// </summary>
        MemoryStream m_SavedBackground = new MemoryStream();

        bool m_bHandleUpdates = false;
        /// <summary>
        /// Builds a document from identifiers only, with an empty name, no background bytes and no
        /// drawing objects.
        /// </summary>
        internal DiagramDoc(DiagramSet diagramSet, DeviceAccess deviceAccess, int port,
            int diagramID, ThreadID MainThreadID)
        {
            m_nPort = port;
            m_DiagramSet = diagramSet;
            m_DeviceAccess = deviceAccess;
            m_nDiagram = diagramID;

            m_DiagramID = new DiagramID(m_DeviceAccess, m_nPort, diagramID);
        }

        /// <summary>
        /// Loads a diagram from structured storage: the name and diagram number come from reader,
        /// everything else from a sub-storage of storageDDS named after the diagram.
        /// </summary>
        internal DiagramDoc(DiagramSet diagramSet,
            DeviceAccess deviceAccess, int port, BinaryReader reader, MyIStorage storageDDS, DiagramAccess2 diagramAccess)
        {
            m_nPort = port;
            m_DiagramSet = diagramSet;
            m_DeviceAccess = deviceAccess;
            m_DiagramName = MfcSerializeHelpers.ReadCString(reader);

            m_DiagramID = new DiagramID(m_DeviceAccess, m_nPort, reader.ReadInt32());
            m_nDiagram = m_DiagramID.Diagram;

            MyIStorage diagramStorage = null;

            int hr;
            // The sub-storage is looked up by name, so m_DiagramName must already be set; a
            // non-zero HRESULT or null storage throws a plain Exception before any stream is
            // opened.
            hr = storageDDS.OpenStorage(this.DiagramName, null, STGM.SHARE_EXCLUSIVE, IntPtr.Zero, 0, out diagramStorage);
            if (hr != 0 || diagramStorage == null)
            {
                throw new Exception();
            }
            MyIStream pstrmBkImage = null;
            DiagramAccess2.ComStream imageStream = null;
            MyIStream pstrmData = null;
            DiagramAccess2.ComStream diagramDataStream = null;
            try
            {
                // CancelDiagramAdd is polled between stages; an early return leaves a partly
                // loaded document holding only what was read so far, and the finally block still
                // releases the COM objects.
                if (DiagramSet.CancelDiagramAdd)
                {
                    return;
                }
                // BkImage is optional: if it cannot be opened the background stays empty, whereas
                // a Data stream that cannot be opened throws.
                hr = diagramStorage.OpenStream("BkImage", IntPtr.Zero, STGM.SHARE_EXCLUSIVE, 0, out pstrmBkImage);
                if (hr == 0 && pstrmBkImage != null)
                {
                    using (imageStream = new DiagramAccess2.ComStream(pstrmBkImage))
                    {
                        SetBackgroundImage(imageStream);
                    }
                }
                if (DiagramSet.CancelDiagramAdd)
                {
                    return;
                }
                // The archive receives the DiagramAccess2 whose DrawDocVersion decides below
                // whether two extra UInt16 fields are present.
                CArchive ar = new DiagramArchive(diagramAccess, this);
                hr = diagramStorage.OpenStream("Data", IntPtr.Zero, STGM.SHARE_EXCLUSIVE, 0, out pstrmData);
                if (hr != 0 || pstrmData == null)
                {
                    throw new Exception();
                }

                if (DiagramSet.CancelDiagramAdd)
                {
                    return;
                }

                diagramDataStream = new DiagramAccess2.ComStream(pstrmData);
                BinaryReader diagramReader = new BinaryReader(diagramDataStream);
                // The header is read in fixed order and only the parent diagram (fourth field) and
                // the child list are kept; the other values are read just to advance, so the read
                // order must match the stored layout exactly.
                diagramReader.ReadInt32();
                MfcSerializeHelpers.ReadCString(diagramReader);
                diagramReader.ReadInt32();
                m_ParentDiagram = diagramReader.ReadInt32();
                MfcSerializeHelpers.ReadCString(diagramReader);
                diagramReader.ReadInt32();
                // Count of child diagram numbers that follow; each is read as UInt32 and cast to
                // int.
                UInt32 uncount = diagramReader.ReadUInt32();

                if (DiagramSet.CancelDiagramAdd)
                {
                    return;
                }

                for (uint i = 0; i < uncount; i++)
                {
                    m_ChildDiagrams.Add((int)diagramReader.ReadUInt32());
                }

                MfcSerializeHelpers.ReadCString(diagramReader);

                if (DiagramSet.CancelDiagramAdd)
                {
                    return;
                }

                // Streams with DrawDocVersion 16 or higher carry two extra UInt16 values here;
                // reading them for older streams, or skipping them for newer ones, would shift
                // every later field.
                if (((DiagramArchive)ar).DiagramAccess.DrawDocVersion >= 16)
                {
                    diagramReader.ReadUInt16();
                    diagramReader.ReadUInt16();
                }

                diagramReader.ReadByte();
                diagramReader.ReadByte();
                MfcSerializeHelpers.ReadColor(diagramReader);

                if (DiagramSet.CancelDiagramAdd)
                {
                    return;
                }

                // A CBlockFormat is deserialized through the archive, with types resolved in the
                // ValnoZa namespace; the result is not kept, the read only advances the stream.
                IMfcSerializable obj = new CBlockFormat();
                ar.ReadObject(ref obj, diagramReader, "ValnoZa");

                diagramReader.ReadUInt32();
                diagramReader.ReadUInt32();
                diagramReader.ReadInt16();
                diagramReader.ReadInt16();
                diagramReader.ReadInt32();
                diagramReader.ReadInt32();

                if (DiagramSet.CancelDiagramAdd)
                {
                    return;
                }

                // The drawing objects are read as one list, resolving stored class names in the
                // ValnoZa namespace.
                CObList objlist = new CObList();
                objlist.NamespaceToSearch = "ValnoZa";
                objlist.Deserialize(ar, diagramReader);

                if (DiagramSet.CancelDiagramAdd)
                {
                    return;
                }

                // Only DisableObjDoc entries are kept; any other entry is skipped but still uses
                // up an index.
                for (int i = 0; i < objlist.List.Count; i++)
                {
                    DisableObjDoc toAdd = objlist.List[i] as DisableObjDoc;
                    if (toAdd != null)
                    {
                        // DrawObjectID is the index in the full deserialized list, not in
                        // m_DiagramObjects: if entry 0 is not a DisableObjDoc, the first kept
                        // object gets ID 1. GetObjectsUsingParameter builds its IDs from this
                        // value.
                        toAdd.DrawObjectID = i;
                        m_DiagramObjects.Add(toAdd);
                        // Each object goes into at most one typed list, tested in the order link
                        // parameter, contact, show-diagram button.
                        LinkParameterDoc LinkDoc = toAdd as LinkParameterDoc;
                        if (LinkDoc != null)
                        {
                            m_LinkParamDiagramDocs.Add(LinkDoc);
                        }
                        else
                        {
                            ContactDoc conDoc = toAdd as ContactDoc;
                            if (conDoc != null)
                            {
                                m_ContactDiagramDocs.Add(conDoc);
                            }
                            else
                            {
                                ShowDiagramButtonDoc svDoc = toAdd as ShowDiagramButtonDoc;
                                if (svDoc != null)
                                {
                                    m_ShowDiagramDocs.Add(svDoc);
                                }
                                else
                                {
                                    // An object of none of the three types stays in
                                    // m_DiagramObjects but moves on to the next entry without the
                                    // subscription below.
                                    continue;
                                }
                            }
                        }
                        toAdd.UpdatingParametersChanged += IDiagramObjDoc_UpdatingParametersChanged;
                        if (DiagramSet.CancelDiagramAdd)
                        {
                            return;
                        }
                    }
                }
            }
            finally
            {
                // The managed wrappers are disposed first, then the COM streams, then the
                // sub-storage they were opened from.
                if (imageStream != null)
                {
                    imageStream.Dispose();
                }
                if (diagramDataStream != null)
                {
                    diagramDataStream.Dispose();
                }
                if (pstrmBkImage != null)
                {
                    Marshal.ReleaseComObject(pstrmBkImage);
                }
                if (pstrmData != null)
                {
                    Marshal.ReleaseComObject(pstrmData);
                }
                if (diagramStorage != null)
                {
                    Marshal.ReleaseComObject(diagramStorage);
                }
            }
        }
        /// <summary>
        /// Disposes only the background stream and nulls it, so a second Dispose does nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_SavedBackground != null)
            {
                m_SavedBackground.Dispose();
                m_SavedBackground = null;
            }
        }

        public DiagramID DiagramID
        {
            get
            {
                return m_DiagramID;
            }
        }

        /// <summary>
        /// The background picture.  This picture is not scaled or
        /// translated.
        /// </summary>
        public MemoryStream UnscaledBackgroundStream
        {
            get
            {
                return m_SavedBackground;
            }
            set
            {
                // The previous stream is disposed before the new one is stored, so callers must
                // not keep using the old instance; UnscaledBackgroundChanged is raised afterwards.
                m_SavedBackground.Dispose();
                m_SavedBackground = value;
                OnUnscaledBackgroundChanged(new EventArgs());
            }
        }

        public int DiagramNumber
        {
            get
            {
                return m_nDiagram;
            }
        }

        public string DiagramName
        {
            get
            {
                return m_DiagramName;
            }
            internal set
            {
                m_DiagramName = value;
            }
        }

        public int Port
        {
            get
            {
                return m_nPort;
            }
        }

        public List<IDiagramObjDoc> DiagramObjects
        {
            get
            {
                // Returns a new list on each call: adding to or removing from it does not affect
                // the document, but the objects inside are the same instances. The three typed
                // properties below work the same way.
                return new List<IDiagramObjDoc>(m_DiagramObjects);
            }
        }

        public List<IShowDiagramButtonDoc> ShowDiagramDocs
        {
            get
            {
                return new List<IShowDiagramButtonDoc>(m_ShowDiagramDocs);
            }
        }

        public List<IContactDoc> ContactDiagramDocs
        {
            get
            {
                return new List<IContactDoc>(m_ContactDiagramDocs);
            }
        }

        public List<ILinkParameterDoc> LinkParameterDiagramDocs
        {
            get
            {
                return new List<ILinkParameterDoc>(m_LinkParamDiagramDocs);
            }
        }

        public IDiagramSet DiagramSet
        {
            get
            {
                return m_DiagramSet;
            }
        }

        public int ParentDiagram
        {
            get
            {
                return m_ParentDiagram;
            }
        }

        public List<int> ChildDiagrams
        {
            get
            {
                return m_ChildDiagrams;
            }
        }

        /// <summary>
        /// This is the device access that corresponds to the thread that
        /// called the accessor.
        /// </summary>
        public DeviceAccess DeviceAccess
        {
            get
            {
                // Resolved on every call: the set returns a DeviceAccess for the calling thread,
                // keyed by this document's main-thread instance.
                return m_DiagramSet.GetDeviceAccess(m_DeviceAccess);
            }
        }

        /// <summary>
        /// This is the IRAAcquisition object that corresponds to the thread
        /// that called the accessor.
        /// </summary>
        public IRAAcquisitionUpdate AcquisitionUpdate
        {
            get
            {
                // The set creates this per-thread acquisition update lazily, and returns null once
                // that thread's entry has been cleared.
                return m_DiagramSet.GetAcquisitionUpdate(m_DeviceAccess);
            }
        }

        /// <summary>
        /// Copies the whole source stream into memory and appends it at the current position of
        /// m_SavedBackground, leaving that position at the end; calling this twice concatenates the
        /// two images.
        /// </summary>
        internal void SetBackgroundImage(Stream stream)
        {
            byte[] b = new byte[stream.Length];
            stream.Read(b, 0, b.Length);
            m_SavedBackground.Write(b, 0, b.Length);
        }

        /// <summary>
        /// This determines if the DrawObjects should actively timer
        /// update parameters.
        /// </summary>
        public bool HandleUpdates
        {
            get
            {
                return m_bHandleUpdates;
            }
            set
            {
                // Children are updated whenever the value changes or is set to true. Setting true
                // twice pushes true to every object again; setting false twice does nothing.
                if ((m_bHandleUpdates != value) | value)
                {
                    foreach (IDiagramObjDoc obj in m_DiagramObjects)
                    {
                        obj.HandleUpdates = value;
                    }
                }
                m_bHandleUpdates = value;
            }
        }

        /// <summary>
        /// Collects IDs of objects whose own parameters, excluding sub-objects, contain parameter;
        /// each ID combines the calling thread's DeviceAccess, the port, the diagram number and the
        /// object's DrawObjectID.
        /// </summary>
        public List<DiagramObjectID> GetObjectsUsingParameter(ParameterID parameter)
        {
            List<DiagramObjectID> lRetVal = new List<DiagramObjectID>();
            foreach (IDiagramObjDoc doc in m_DiagramObjects)
            {
                if (doc.GetUsedParameters(false).Contains(parameter))
                {
                    lRetVal.Add(new DiagramObjectID(this.DeviceAccess, this.Port, this.DiagramNumber, doc.DrawObjectID));
                }
            }
            return lRetVal;
        }

        /// <summary>
        /// Concatenates each object's list in object order, so a parameter used by two objects
        /// appears twice.
        /// </summary>
        public List<ParameterID> GetUsedParameters(bool IncludeSubObjects)
        {
            List<ParameterID> retVal = new List<ParameterID>();
            foreach (IDiagramObjDoc obj in m_DiagramObjects)
            {
                retVal.AddRange(obj.GetUsedParameters(IncludeSubObjects));
            }
            return retVal;
        }

        private void OnUnscaledBackgroundChanged(EventArgs e)
        {
            // Raised through ThreadInvoker.InvokeEvent instead of invoking the delegate directly.
            ThreadInvoker.InvokeEvent(UnscaledBackgroundChanged, this, e);
        }

        public event EventHandler<EventArgs> ParametersUpdatedChanged;

        public event EventHandler<EventArgs> UpdatingParametersChanged;

        private void IDiagramObjDoc_UpdatingParametersChanged(object sender, EventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public event EventHandler<EventArgs> UnscaledBackgroundChanged;

    }
}
