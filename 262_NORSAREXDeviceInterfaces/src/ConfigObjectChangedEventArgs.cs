using System;
using NORSAREX.Device.Interfaces.CIPDef;

namespace NORSAREX.Device.Interfaces
{
	/// <summary>
	/// An ConfigObjectChanged message instance.
	/// </summary>
	public class ConfigObjectChangedEventArgs : EventArgs
	{
		#region constructor

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="configObject">The CIP config object.</param>
		/// <param name="attributeIds">The changed instance attribute Ids.</param>
		public ConfigObjectChangedEventArgs(IConfigObject configObject, params int[] attributeIds)
		{
			// The attribute ids array is kept as passed, so a call with no ids gives an empty
			// array.
			ConfigObject = configObject;
			AttributeIds = attributeIds;
		}

		#endregion constructor

		#region properties

		/// <summary>
		/// Gets the CIP config config object.
		/// </summary>
		public IConfigObject ConfigObject { get; private set; }

		/// <summary>
		/// Gets the changed instance attribute Ids.
		/// </summary>
		public int[] AttributeIds { get; private set; }

		#endregion properties
	}
}
