#region Using Declarations

using System.Diagnostics;

#endregion

namespace ZenmeTro
{
	/// <summary>
	/// Identifies an object by its device access reference, port, diagram and control; two IDs are
	/// equal only when they share the same DeviceAccess instance.
	/// </summary>
	[DebuggerStepThrough()]
	[DebuggerDisplay("DA {daToString}; pt {m_nPort}; diag {m_nDiagObj}")]
	public class DiagramObjectID
	{
		#region Private Variables

		private int m_nDiagram;
		private int m_nDiagObj;
		private int m_nPort;
		private DeviceAccess m_DA;

		#endregion

		#region Public Interface

		/// <summary>
		/// Diagram to which this object belongs. Host does not work with diagrams so its value
		/// is 0.
		/// </summary>
		public int Diagram { get { return (m_nDiagram); } }

		/// <summary>
		/// ID of this specific object on its base diagram in its base device object.
		/// </summary>
		public int ControlID { get { return m_nDiagObj; } }

		/// <summary>
		/// Port for the device in question. In Host this is 0.
		/// </summary>
		public int Port { get { return (m_nPort); } }

		/// <summary>
		/// Device Access for the device that this object came from.
		/// No way to set this except at construction.
		/// </summary>
		public DeviceAccess DeviceAccess { get { return (m_DA); } }

		/// <summary>
		/// Used by DebuggerDisplay; it throws when the device access is null.
		/// </summary>
		private string daToString { get { return (m_DA.ToString()); } }

		/// <summary>
		/// pass in diagram value of 0 for Host-type devices, and an object ID of ParameterNumber.
		/// </summary>
		public DiagramObjectID(DeviceAccess deviceAccess, int port, int diagram, int control)
		{
			m_DA = deviceAccess; m_nPort = port; m_nDiagObj = control; m_nDiagram = diagram;
		}

		/// <summary>
		/// In case we must resort to the other overload to preserve compatibility.
		/// </summary>
		public bool Equals(DiagramObjectID obj) { return (this == obj); }
		
		/// <summary>
		/// Overload to inherited object; it will be cast to DiagramObjectID internally.
		/// </summary>
		public override bool Equals(object obj) { return (Equals(obj as DiagramObjectID)); }
		
		/// <summary>
		/// Arbitrary, but combines the different values weighted by different factors.
		/// </summary>
		public override int GetHashCode()
		{
			// Throws NullReferenceException when the device access is null. The products overflow
			// and wrap without error in an unchecked context, e.g. control 8 times 268435456 wraps
			// to a negative value.
			int nHashCode = m_DA.GetHashCode();
			nHashCode += m_nPort * 4096;
			nHashCode += m_nDiagram * 1048576;
			nHashCode += m_nDiagObj * 268435456;
			return (nHashCode);
		}

		#endregion

		#region Logical Operator Implematation

		/// <summary>
		/// Operator for null comparison and all variables in both DiagramObjectID's.
		/// </summary>
		public static bool operator ==(DiagramObjectID left, DiagramObjectID right)
		{
			// ReferenceEquals is used so that these null checks do not call this operator again.
			if (object.ReferenceEquals(left, right)) return true;
			if (object.ReferenceEquals(left, null) || object.ReferenceEquals(right, null))
				return false;
			// Device accesses are compared by reference, not by Equals, so two clones of one
			// device give IDs that are not equal.
			return (object.ReferenceEquals(left.DeviceAccess, right.DeviceAccess) &&
				(left.Port == right.Port) && (left.Diagram == right.Diagram) &&
				(left.ControlID == right.ControlID));
		}

		/// <summary>
		/// Not equals equal to !(this == obj)
		/// </summary>
		public static bool operator !=(DiagramObjectID left, DiagramObjectID right)
		{
			return (!(left == right));
		}

		#endregion
	}
}
