using System;
using System.Diagnostics;

namespace ZenmeTro
{
    /// <summary>
    /// Contains the infformation to uniquely identify a Drive Root diagram opened by DriveExplorer.
    /// </summary>
    /// <remarks>
    /// The <see cref="DiagramRootID"/> is distinct from the <see cref="DiagramID"/>. The <see cref="DiagramRootID"/> does not 
    /// command the diagram object to refresh.
    /// </remarks>
    /// <seealso cref="DiagramRootID"/>
    /// <seealso cref="IDiagramDoc.DiagramCommand"/>
    [DebuggerDisplay("DA {daToString}; pt {m_nPort}")]
    [DebuggerStepThrough]
    public class DiagramRootID
    {
        /// <summary>
        /// Port and device access are both set only in the constructor, so the hash cannot change
        /// while the object sits in a hash table.
        /// </summary>
        private int m_nPort;
        private DeviceAccess m_DA;

        /// <summary>
        /// Returns the port number on the <see cref="DeviceAccess"/>.
        /// </summary>
        public int Port
        {
            get
            {
                return m_nPort;
            }
        }

        /// <summary>
        /// Returns the <see cref="DeviceAccess"/> object that contains the port.
        /// </summary>
        public DeviceAccess DeviceAccess
        {
            get
            {
                return m_DA;
            }
        }

        private string daToString
        {
            get { return m_DA.ToString(); }
        }

        /// <summary>
        /// Gets an instance of the <see cref="DiagramRootID"/> object.
        /// </summary>
        public DiagramRootID(DeviceAccess deviceAccess, int port)
        {
            m_DA = deviceAccess;
            m_nPort = port;
        }
        /// <summary>
        /// Goes through the == operator, so typed Equals, object Equals and == always give the same
        /// answer.
        /// </summary>
        public bool Equals(DiagramRootID obj)
        {
            return this == obj;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as DiagramRootID);
        }

        public override int GetHashCode()
        {
            // The port is scaled by 4096 before it is added. For example, port 2 adds 8192 to the
            // device access hash. Arithmetic is unchecked by default, so very large ports wrap
            // instead of throwing.
            int hash = m_DA.GetHashCode();
            hash = hash + m_nPort * 4096;
            return hash;
        }
        public static bool operator ==(DiagramRootID left, DiagramRootID right)
        {
            // The same reference, including two nulls, is equal before any member is read.
            if (ReferenceEquals(left, right))
                return true;

            // Casting to object makes these null tests reference comparisons, so this operator
            // does not call itself.
            if (((object)left == null) || ((object)right == null))
                return false;

            // Two roots match when their device accesses compare equal under DeviceAccess's own ==
            // and the ports match.
            return ((left.DeviceAccess == right.DeviceAccess) && (left.Port == right.Port));
        }

        public static bool operator !=(DiagramRootID left, DiagramRootID right)
        {
            // Defined as the negation of ==, so the two operators can never disagree.
            return !(left == right);
        }
    }
}
