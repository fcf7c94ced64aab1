/*
 * Holds a peripheral port's port-allocation reading as a changing value on the port's manager. Its
 * text form comes from PortAllocationRead.ToString(). Its default is a freshly constructed
 * PortAllocationRead stamped with DateTime.MinValue. DpiPeripheralPortItem sets its read source
 * through the factory.
 */
namespace LORLEVEX.Model.DPI.PeripheralPorts
{
	using LORLEVEX.Model.Core;
	using LORLEVEX.Utilities;
	using System;
	using System.Diagnostics;

	class DpiPortAllocationValue : BasicChangingData<PortAllocationRead, IDpiPeripheralPortsClass>, IDpiPortAllocationValue
	{
		public const string PathName = "PortAllocation";
		private string m_description;

		private IDpiPeripheralPortItem m_owner;

		public IDpiPeripheralPortItem Owner
		{
			[DebuggerStepThrough] get { return m_owner; }
		}

		/// <summary>
		/// The base is built on the owning item's manager, so this value shares that manager with
		/// the item's other values.
		/// </summary>
		public DpiPortAllocationValue(IDpiPeripheralPortItem owner, string pathID, string description)
							: base(owner.Manager, pathID)
		{
			m_owner = owner;
			m_description = description;
		}

		public override Datum<PortAllocationRead> GetData(PortAllocationRead value, DateTime utcTimeStamp)
		{
			var x = new Datum<PortAllocationRead>(value, value.ToString(), utcTimeStamp);
			return x;
		}

		public override string Description
		{
			[DebuggerStepThrough] get { return m_description; }
		}

		public override Datum<PortAllocationRead> Default
		{
			// A new default object is built on each access rather than stored.
			get { return GetData(new PortAllocationRead(), DateTime.MinValue); }
		}
	}
}
