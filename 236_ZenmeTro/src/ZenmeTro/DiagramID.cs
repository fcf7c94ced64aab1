using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace ZenmeTro
{
    /// <summary>
    /// Contains the infformation to uniquely identify a diagram opened by DriveExplorer.
    /// </summary>
    /// <remarks>
    /// The <see cref="DiagramID"/> can be used to command the <see cref="IDiagramDoc"/> to display the diagram. Such as
    /// the drive root diagram and the parameter file diagram.
    /// </remarks>
    /// <seealso cref="DiagramRootID"/>
    /// <seealso cref="IDiagramDoc.DiagramCommand"/>
    [DebuggerDisplay("Port {m_nPort}, Diagram {m_nDiagram}")]
    [DebuggerStepThrough]
    public class DiagramID
    {
        /// <summary>
        /// All three parts are fixed at construction. Together they form the identity used by
        /// equality and hashing.
        /// </summary>
        private int m_nDiagram;
        private int m_nPort;
        private DeviceAccess m_DA;

        /// <summary>
        /// Returns a diagram id for a particular diagram on a port.
        /// </summary>
        public int Diagram
        {
            get
            {
                return m_nDiagram;
            }
        }

        /// <summary>
        /// Returns the port number on the <see cref="DeviceAccess"/>;
        /// </summary>
        public int Port
        {
            get
            {
                return m_nPort;
            }
        }

        /// <summary>
        /// Returns instance of the <see cref="DeviceAccess"/> object.
        /// </summary>
        public DeviceAccess DeviceAccess
        {
            get
            {
                return m_DA;
            }
        }

        /// <summary>
        /// Gets an instance of the <see cref="DiagramID"/> object.
        /// </summary>
        public DiagramID(DeviceAccess deviceAccess, int port, int diagram)
        {
            m_DA = deviceAccess;
            m_nPort = port;
            m_nDiagram = diagram;
        }

        /// <summary>
        /// Goes through the == operator, so typed Equals, object Equals and == always agree.
        /// </summary>
        public bool Equals(DiagramID obj)
        {
            return this == obj;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as DiagramID);
        }

        public override int GetHashCode()
        {
            // The port adds 4096 per step and the diagram adds 1048576 per step. For example, port
            // 2 and diagram 3 add 8192 + 3145728 to the device access hash. Large diagram numbers
            // wrap, because int arithmetic is unchecked by default.
            int hash = m_DA.GetHashCode();
            hash = hash + m_nPort * 4096;
            hash = hash + m_nDiagram * 1048576;
            return hash;
        }
        /// <summary>
        /// The same reference, including two nulls, counts as equal.
        /// </summary>
        public static bool operator ==(DiagramID left, DiagramID right)
        {
            if (ReferenceEquals(left, right))
                return true;

            // Casting to object keeps these null tests from recursing into this operator.
            if (((object)left == null) || ((object)right == null))
                return false;

            // All three parts must match. A DiagramID never equals a DiagramRootID on the same
            // port, because they are different types.
            return ((left.DeviceAccess == right.DeviceAccess) && (left.Port == right.Port) && (left.Diagram == right.Diagram));
        }

        public static bool operator !=(DiagramID left, DiagramID right)
        {
            // The negation of ==, so both operators stay consistent.
            return !(left == right);
        }
    }

    /// <summary>
    /// Event arguements for the <see cref="IDriveCommunication.DiagramSetCollectionModified"/>.
    /// </summary>
    public class DiagramSetCollectionChange : EventArgs
    {
        /// <summary>
        /// Exposed read-only, so event handlers cannot add or remove root IDs.
        /// </summary>
        private System.Collections.ObjectModel.ReadOnlyCollection<DiagramRootID> m_RootIDs;

        /// <summary>
        /// Gets all the drive root diagram IDs that are currently active in the <see cref="IDriveCommunication"/> session.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<DiagramRootID> RootIDs
        {
            get
            {
                return m_RootIDs;
            }
        }

        /// <summary>
        /// Gets an instance of the <see cref="DiagramSetCollectionChange"/> object.
        /// </summary>
        /// <param name="rootIDs">A list of the Drive Root Diagram object IDs.</param>
        public DiagramSetCollectionChange(IList<DiagramRootID> rootIDs)
        {
            // ReadOnlyCollection wraps the list instead of copying it. Later changes the caller
            // makes to rootIDs therefore show through RootIDs.
            m_RootIDs = new System.Collections.ObjectModel.ReadOnlyCollection<DiagramRootID>(rootIDs);
        }
    }

    /// <summary>
    /// Event arguements for the the below events;
    /// <see cref="IDriveCommunication.ExternalNewDocCreated"/>
    /// <see cref="IDriveCommunication.ExternalNewDocCreated"/>
    /// <see cref="IDriveCommunication.NewDriveRootCreated"/>
    /// <see cref="IDriveCommunication.RootDocRemoving"/>
    /// <see cref="IDriveCommunication.RootDocRemoved"/>
    /// </summary>
    public class DiagramSetEventArgs : EventArgs
    {
        private IDiagramDoc m_diagramDoc;

        /// <summary>
        /// The new <see cref="IDiagramDoc"/> object.
        /// </summary>
        public IDiagramDoc DiagramDoc
        {
            get
            {
                return m_diagramDoc;
            }
        }

        /// <summary>
        /// Gets an instance of the <see cref="DiagramSetEventArgs"/> object.
        /// </summary>
        /// <param name="diagramDoc">The new <see cref="IDiagramDoc"/> object.</param>
        public DiagramSetEventArgs(IDiagramDoc diagramDoc)
        {
            // Stored as given; a null document is not rejected here.
            m_diagramDoc = diagramDoc;
        }
    }

    /// <summary>
    /// Event arguements for the <see cref="IDiagramDoc.DisplayParameterChangeEvent"/>.
    /// </summary>
    public class DisplayParameterChangeEventArgs : EventArgs
    {
        private ParameterID m_ShownParameter;
        /// <summary>
        /// True means the parameter was inserted into the diagram, false means it was removed.
        /// </summary>
        private bool m_bUsed;

        /// <summary>
        /// The ID of the parameter that has been inserted or removed from the diagram.
        /// </summary>
        public ParameterID ShownParameter
        {
            get { return m_ShownParameter; }
        }

        /// <summary>
        /// Returns weither the parameter was inserted (true) or removed (false) from the diagram.
        /// </summary>
        public bool Used
        {
            get { return m_bUsed; }
        }

        /// <summary>
        /// Gets an instance of the <see cref="DisplayParameterChangeEventArgs"/> object.
        /// </summary>
        public DisplayParameterChangeEventArgs(ParameterID shownParameter, bool used)
        {
            m_ShownParameter = shownParameter;
            m_bUsed = used;
        }
    }

    /// <summary>
    /// Event arguements for the <see cref="IDiagramDoc.EnableChange"/>.
    /// </summary>
    public class EnableChangeEventArgs : EventArgs
    {
        private bool m_bEnabled;

        /// <summary>
        /// Returns weither the <see cref="IDiagramDoc"/> has been enabled or disabled.
        /// </summary>
        public bool Enabled
        {
            get { return m_bEnabled; }
        }

        /// <summary>
        /// Gets an instance of the <see cref="EnableChangeEventArgs"/> object.
        /// </summary>
        public EnableChangeEventArgs(bool enabled)
        {
            // True when the document was enabled, false when it was disabled.
            m_bEnabled = enabled;
        }
    }

    /// <summary>
    /// Event arguements for the <see cref="IDriveCommunication.DiagramSetCollectionModified"/>.
    /// </summary>
    public class DiagramSetCancelEventArgs : System.ComponentModel.CancelEventArgs
    {
        private IDiagramDoc m_diagramDoc;

        /// <summary>
        /// The new <see cref="IDiagramDoc"/> object.
        /// </summary>
        public IDiagramDoc DiagramDoc
        {
            get
            {
                return m_diagramDoc;
            }
        }

        /// <summary>
        /// Gets an instance of the <see cref="DiagramSetCancelEventArgs"/> object.
        /// </summary>
        /// <param name="diagramDoc">The new <see cref="IDiagramDoc"/> object.</param>
        public DiagramSetCancelEventArgs(IDiagramDoc diagramDoc)
            : base(false)
        {
            // The event starts uncancelled. A handler sets Cancel to true to veto the operation.
            m_diagramDoc = diagramDoc;
        }
    }   

    /// <summary>
    /// Event arguements for the <see cref="IDiagramDoc.TargetChange"/>.
    /// </summary>
    public class DiagramTargetEventArgs : EventArgs
    {
        private DiagramID m_nTarget;

        /// <summary>
        /// The <see cref="IDiagramDoc"/> target's ID.
        /// </summary>
        public DiagramID DiagramTarget
        {
            get { return m_nTarget; }
        }

        /// <summary>
        /// Gets an instance of the <see cref="DiagramTargetEventArgs"/> object.
        /// </summary>
        public DiagramTargetEventArgs(DiagramID diagramTarget)
        {
            // Stored as given; null is not checked here.
            m_nTarget = diagramTarget;
        }
    }
}
